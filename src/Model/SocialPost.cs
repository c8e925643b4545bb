/*
 * A social post with author name, text, creation text and two photo ids; both URL properties
 * return an empty string whatever the ids hold.
 */
using System;

namespace RenreLia.Model
{
    public class SocialPost
    {
        public string Name { get; set; }
        public string Content { get; set; }
        public string Created { get; set; }
        public Guid PhotoId { get; set; }
        public Guid ContentPhotoId { get; set; }

        public string PhotoUrl
        {
            get
            {
                return "";
            }
        }
        public string ContentPhotoUrl
        {
            get
            {
                return "";
            }
        }
    }
}
