/*
 * One scan record of a given type with its time and optional exhibitor or seminar details, plus a
 * display label and list-position flags left out of SQLite mapping.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace RenreLia.Model.Scan
{
    public class Scan
    {
        public EScanType ScanType { get; set; }
        public DateTime ScanDate { get; set; }

        public Guid? ExhibitorId { get; set; }
        public string ExhibitorName { get; set; }

        public string SeminarName { get; set; }
        public Guid? SeminarId { get; set; }

        [Ignore]
        public string Label
        {
            get
            {
                switch (this.ScanType)
                {
                    case EScanType.Exhibitor:
                        return ExhibitorName;
                    case EScanType.Seminar:
                        return SeminarName;
                    // Any type other than Exhibitor or Seminar reads as "Door"; a null name under
                    // those two yields null.
                    default:
                        return "Door";
                }
            }
        }

        [Ignore]
        public bool IsLast { get; set; }

        [Ignore]
        public bool IsFirstInDay { get; set; }
    }
}
