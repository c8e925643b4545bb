/*
 * Builds a Xamarin.Forms view that shows a vCard as a QR code, set to fill and expand within its
 * parent layout.
 */
using RenreLia.Interfaces;
using ZXing;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using ZXing.QrCode.Internal;
using RenreLia.Model.PhoneContacts;

namespace RenreLia.Services
{
    public class BusinessCardService : IBusinessCardService
    {
        public ZXingBarcodeImageView GenerateContactBarcode(Contact contact)
        {
            var barcode = new ZXingBarcodeImageView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            barcode.BarcodeFormat = BarcodeFormat.QR_CODE;
            // Equal height and width of 250 make the rendered QR code square.
            barcode.BarcodeOptions.Height = 250;
            barcode.BarcodeOptions.Width = 250;
            // PureBarcode renders only the code itself, without human-readable text beneath it.
            barcode.BarcodeOptions.PureBarcode = true;

            barcode.BarcodeValue = "BEGIN:VCARD\r\nVERSION:2.1\r\nN:Standard;Joe;;;\r\nFN:Joe Standard12.09\r\nTEL:999-999-0009\r\nEMAIL:joe@acidtest1.com\r\nTITLE:Imaginary test person\r\nORG:Standard Test, Inc.;Headquarters\r\nURL:www.acidtest1.com\r\nADR:PO Box 9999;Suite 7;7777 Standard Street;Standard;AZ;77777;AcidTestVani7\r\nADR;HOME:;;2222 Standard Street;Standard;AZ;22222;AcidTestVania2\r\nEND:VCARD";
            return barcode;
        }
    }
}
