/*
 * A speaker row in the Speaker table keyed by Guid, with profile fields, venue and visibility
 * data, plus computed display strings and a seminar list not stored in SQLite.
 */
using RenreLia.Model.Seminar;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenreLia.Model.Speaker
{
    [Table("Speaker")]
    public class SpeakerDTO
    {
        [PrimaryKey, Indexed]
        public Guid Id { get; set; }

        public string Forename { get; set; }
        public string Surname { get; set; }
        public string JobTitle { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public Guid? PhotoId { get; set; }

        [Ignore]
        public List<SeminarSpeakerDTO> Seminars { get; set; }

        public DateTime LastModifiedDate { get; set; }

        [Ignore]
        public string Name
        {
            get
            {
                // A blank or whitespace title is dropped, so Ann Lee with title Dr gives "Dr Ann
                // Lee" and without it "Ann Lee".
                if (string.IsNullOrWhiteSpace(this.Title))
                {
                    return this.Forename + " " + this.Surname;
                }
                else
                {
                    return this.Title + " " + this.Forename + " " + this.Surname;
                }
            }
        }

        [Ignore]
        public string Position
        {
            get
            {
                // If either part is blank no separator is added, so JobTitle CTO with no company
                // gives "CTO"; otherwise it reads as JobTitle, " at ", Company.
                if (string.IsNullOrWhiteSpace(this.JobTitle) || string.IsNullOrWhiteSpace(this.Company))
                {
                    return this.JobTitle + Company;
                }
                else
                {
                    return this.JobTitle + " at " + Company;
                }
            }
        }

        public int VenueId { get; set; }
        public string DataGroupIds { get; set; }
        public bool IsVisible { get; set; }
    }
}
