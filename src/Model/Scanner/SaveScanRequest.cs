/*
 * Asks to save one badge scan made for an exhibitor at a given time.
 */
using System;

namespace RenreLia.Model.Scanner
{
    public class SaveScanRequest
    {
        public Guid ExhibitorId { get; set; }
        public string BadgeId { get; set; }
        public DateTime ScanDate { get; set; }
    }
}
