/*
 * Community wall contract: create topics and comments, where a comment may carry an image; list
 * the topics and a topic's comments; and ask whether a topic may be created.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Images;
using RenreLia.Model.Community;

namespace RenreLia.Interfaces
{
    public interface ICommunityService
    {
        Task CreateCommunityTopic(string title, string description);
        Task CreateCommunityTopicComment(int communityTopicId, string comment, ImageDTO image = null);
        Task<List<TopicDTO>> GetCommunityTopics();
        Task<List<TopicCommentDTO>> GetCommunityTopicComments(TopicDTO topic);
        Task<bool> CanCreateCommunityWallTopic();
    }
}
