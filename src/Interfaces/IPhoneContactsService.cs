using RenreLia.Model.PhoneContacts;

namespace RenreLia.Interfaces
{
    /// <summary>
    /// Implemented by the platform: saves a contact to the phone's address book.
    /// </summary>
    public interface IPhoneContactsService
    {
        void SaveToPhoneContacts(Contact contact);
    }
}
