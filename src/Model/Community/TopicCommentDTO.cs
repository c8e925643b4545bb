/*
 * Comment as shown in a topic thread: text, author name and id, an ownership flag, timestamp, and
 * optional image and author photo ids.
 */
using System;

namespace RenreLia.Model.Community
{
    public class TopicCommentDTO
    {
        public string Comment { get; set; }

        public string CreatedByName { get; set; }

        public Guid CreatedByRegistrationId { get; set; }

        public bool IsOwner { get; set; }

        public DateTime CreatedDate { get; set; }

        public Guid? ImageId { get; set; }

        public Guid? RegistrationPhotoId { get; set; }
    }
}
