/*
 * Records a scanned barcode for a registration, with the time it was scanned.
 */
using System;

namespace RenreLia.Model.ContentCollect
{
    public class ContentCollectRequest
    {
        public Guid RegistrationId { get; set; }
        public String Barcode { get; set; }
        public DateTime ScanDate { get; set; }
       
    }

}
