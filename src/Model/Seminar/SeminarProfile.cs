/*
 * Per-seminar favourite flag and rating stored in Seminar_Profile, one row per SeminarId, with Id
 * as an ignored alias.
 */
using MvvmHelpers;
using System;
using SQLite;
using RenreLia.Model.Rating;

namespace RenreLia.Model.Seminar
{
    [Table("Seminar_Profile")]
    public class SeminarProfile : ObservableObject, IRateableEntity
	{
        [PrimaryKey]
        public Guid SeminarId { get; set; }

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

        [Ignore]
        public Guid Id { get { return SeminarId; } }

        public int? Rating { get; set; }

    }
}
