/*
 * Undoes the one-step character shift on scanned text, then parses the result as JSON into a
 * QrCode.
 */
using Newtonsoft.Json;

namespace RenreLia.Infrastructure.Scanner
{
    public class QrCodeDecryptor
    {
        const int CAESAR_SHIFT = 1;

        public static QrCode Decrypt(string content)
        {
            return JsonConvert.DeserializeObject<QrCode>(EncryptionUtils.Caesar(content, -CAESAR_SHIFT));
        }
    }
}
