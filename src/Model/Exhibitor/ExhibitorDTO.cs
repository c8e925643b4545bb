/*
 * Exhibitor row cached in the SQLite table Exhibitor, observable for binding; Profile and
 * Selections are held in memory only and are not stored as columns here.
 */
using System;
using System.Collections.Generic;
using MvvmHelpers;
using SQLite;

namespace RenreLia.Model.Exhibitor
{
	[Table ("Exhibitor")]
    public class ExhibitorDTO : ObservableObject
	{
        /// <summary>
        /// Id is the primary key, so there is one row per exhibitor Guid.
        /// </summary>
        [PrimaryKey]
        [Indexed]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string StandNumber { get; set; }

        public Guid? LogoId { get; set; }

        public string Website { get; set; }

        public string Email { get; set; }

        public string Description { get; set; }

        public string OfferDescription { get; set; }

        public Guid? OfferPhotoId { get; set; }

        public bool IsOfferAccepted { get; set; }

        public string Twitter { get; set; }

        public string Facebook { get; set; }

        public string Linkedin { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Matches an Exhibitor_Profile row keyed by ExhibitorId, so it is not a column of this
        /// table.
        /// </summary>
        [Ignore]
        public ExhibitorProfile Profile { get; set; }

        public int VenueId { get; set; }

        public string DataGroupIds { get; set; }

        public bool IsSponsor { get; set; }

        /// <summary>
        /// Answer ids shaped like the Exhibitor_Selection link rows for this exhibitor; kept in
        /// memory, not stored in this table.
        /// </summary>
        [Ignore]
        public List<int> Selections { get; set; }
    }
}
