using ZXing;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using ZXing.QrCode.Internal;
using RenreLia.Model.PhoneContacts;

namespace RenreLia.Interfaces
{
    public interface IBusinessCardService
    {
        ZXingBarcodeImageView GenerateContactBarcode(Contact contact);
    }
}
