/*
 * Request body for posting a comment, with an optional image, to a community wall topic on behalf
 * of the given creator.
 */
using System;
using RenreLia.Model.Images;

namespace RenreLia.Model.Community
{
    public class CreateCommunityWallTopicCommentRequest
    {
        public int CommunityTopicId { get; set; }

        public string Comment { get; set; }

        public Guid CreatedBy { get; set; }

        public ImageDTO Image { get; set; }
    }
}
