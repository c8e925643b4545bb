/*
 * Request body for opening a new community wall topic at a venue on behalf of a creator.
 */
using System;

namespace RenreLia.Model.Community
{
    public class CreateCommunityWallTopicRequest
    {
        public string Topic { get; set; }

        public string Description { get; set; }

        public int VenueId { get; set; }

        public Guid CreatedBy { get; set; }
    }
}
