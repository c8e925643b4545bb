/*
 * Holds four strings that the scanner encryptor and decryptor move to and from JSON. Name joins F
 * and S with one space, so it is never empty.
 */
namespace RenreLia.Infrastructure.Scanner
{
    public class QrCode
    {
        public string BId
        {
            get;
            set;
        }

        public string F
        {
            get;
            set;
        }

        public string S
        {
            get;
            set;
        }

        public string CN
        {
            get;
            set;
        }

        public string Name
        {
            get { return F + " " + S; }
        }
    }
}
