/*
 * A registration's score and text comment; exhibitor and seminar ratings extend it.
 */
using System;

namespace RenreLia.Model.Rating
{
    public class RatingDTO
    {
        public Guid RegistrationId { get; set; }
        public int Value { get; set; }
        public string Description { get; set; }
    }
}
