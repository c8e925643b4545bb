/*
 * A scanner user's name, job title, photo id, event and points; PhotoUrl is always empty and
 * PointsFormatted shows 45 points as "45 pts".
 */
using System;

namespace RenreLia.Model.Scanner
{
    public class ScannerRegistration
    {
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string JobTitle { get; set; }
        public Guid? PhotoId { get; set; }
        public int EventId { get; set; }
        public int Points { get; set; }

        public string PhotoUrl { get { return string.Empty; } }

        public string Name { get { return this.Forename + " " + this.Surname; } }

        public string PointsFormatted { get { return string.Format("{0} pts", Points); } }
    }
}
