/*
 * Returns the id given to a saved image, held in a public field.
 */
using System;

namespace RenreLia.Model.Images
{
    public class SaveImageResponseDTO
    {
        public Guid Id;
    }
}
