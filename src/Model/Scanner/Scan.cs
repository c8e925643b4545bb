/*
 * A scanned barcode tied to a scanner registration, with scan time; Id maps to JSON "id".
 */
using Newtonsoft.Json;
using System;

namespace RenreLia.Model.Scanner
{
    public class Scan
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        public Guid ScannerRegistrationId { get; set; }
        public string Barcode { get; set; }
        public DateTime ScanDate { get; set; }
    }
}
