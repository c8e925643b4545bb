/*
 * Business-card details for a phone contact; QrCodeDetails and Type are fixed read-only texts, the
 * same for every instance, while name, job, company, phone and email are set freely.
 */
namespace RenreLia.Model.PhoneContacts
{
    public class Contact
    {
        public string QrCodeDetails
        {
            get
            {
                return "Zaltevex RenreLia Generated";
            }
        }

        public string Type
        {
            get
            {
                return "Business Card";
            }
        }

        public string Forename { get; set; }
        public string Surname { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
    }
}
