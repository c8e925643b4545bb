/*
 * Contact field kinds numbered 1 to 25 without gaps, covering names, address lines, phones, email,
 * login details and photo.
 */
namespace RenreLia.Model.ContactBlock
{
    public enum EContactFieldTypeDTO
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        Title = 1,
        Forename = 2,
        Inits = 3,
        Surname = 4,
        Job_Title = 5,
        Department = 6,
        Company = 7,
        Addr1 = 8,
        Addr2 = 9,
        Addr3 = 10,
        Town = 11,
        County = 12,
        Postcode = 13,
        Country = 14,
        Tel = 15,
        Mobile = 16,
        Fax = 17,
        Email = 18,
        Website = 19,
        MultiPostcode = 20,
        Username = 21,
        Password = 22,
        ExternalId = 23,
        Nationality = 24,
        Photo = 25
    }
}
