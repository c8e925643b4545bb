/*
 * Per-exhibitor favourite flag and rating stored in Exhibitor_Profile, one row per ExhibitorId.
 */
using MvvmHelpers;
using System;
using SQLite;
using RenreLia.Model.Rating;

namespace RenreLia.Model.Exhibitor
{
    [Table("Exhibitor_Profile")]
    public class ExhibitorProfile : ObservableObject, IRateableEntity
    {
        [PrimaryKey]
        public Guid ExhibitorId { get; set; }

        private bool _isFavourite;

        public bool IsFavourite
        {
            get { return _isFavourite; }
            // Raises IsFavourite on every set, even when the value is unchanged.
            set
            {
                _isFavourite = value;
                OnPropertyChanged("IsFavourite");
            }
        }
 
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Ignored alias of ExhibitorId, so no second column is created.
        /// </summary>
        [Ignore]
        public Guid Id { get { return ExhibitorId; } }

        public int? Rating { get; set; }

    }
}
