/*
 * A rating aimed at one exhibitor, identified by ExhibitorId.
 */
using System;

namespace RenreLia.Model.Rating
{
    public class ExhibitorRatingDTO : RatingDTO
    {
        public Guid ExhibitorId { get; set; }
    }
}
