/*
 * Serializes a QrCode to JSON and shifts its characters by one, the inverse of QrCodeDecryptor.
 */
using Newtonsoft.Json;

namespace RenreLia.Infrastructure.Scanner
{
    public class QrCodeEncryptor
    {                
        const int CAESAR_SHIFT = 1;

        public static string Encrypt(QrCode qrCode)
        {
            return EncryptionUtils.Caesar(JsonConvert.SerializeObject(qrCode), CAESAR_SHIFT);
        }
    }
}
