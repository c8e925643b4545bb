/*
 * Anything rateable exposes a Guid id and a nullable, settable int rating.
 */
using System;

namespace RenreLia.Model.Rating
{
    public interface IRateableEntity
    {
        Guid Id { get; }
        Nullable<int> Rating { get; set; }
    }
}
