/*
 * A rating aimed at one seminar, identified by SeminarId.
 */
using System;

namespace RenreLia.Model.Rating
{
    public class SeminarRatingDTO : RatingDTO
    {
        public Guid SeminarId { get; set; }
    }
}
