/*
 * Topic summary for a community wall list, whose derived fields fall back to the topic itself
 * while it has no comments.
 */
using System;

namespace RenreLia.Model.Community
{
    public class TopicDTO
    {
        public int CommunityWallTopicId { get; set; }

        public string Topic { get; set; }

        public string Description { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool IsOwner { get; set; }

        public Guid CreatedByRegistrationId { get; set; }

        public string CreatedByName { get; set; }

        public int NoOfComments { get; set; }

        /// <summary>
        /// The newer of comment and topic: a topic created on the 3rd with its last comment on the
        /// 5th reports the 5th, and with no comment it reports the 3rd.
        /// </summary>
        public DateTime LastActivityDate
        {
            get { return LastCommentCreatedDate ?? CreatedDate; }
        }

        public DateTime? LastCommentCreatedDate { get; set; }

        public string LastCommentDescription { get; set; }

        /// <summary>
        /// Latest comment text, or the topic description when LastCommentDescription is null.
        /// </summary>
        public string LastComment
        {
            get { return LastCommentDescription ?? Description; }
        }

        public Guid? RegistrationPhotoId { get; set; }
    }
}
