/*
 * Wraps the CommunityWall REST endpoints. Creating a topic or a comment sends a POST body, while
 * listing topics, listing a topic's comments and checking topic permission are GET requests routed
 * to the query service. The venue and the author identity are read from the shared session manager
 * at call time, not passed in by callers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Model.Images;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Model.Community;

namespace RenreLia.Services
{
	public class CommunityService : ICommunityService
	{
		private readonly IRestApiClient _restApiClient;
		private readonly ISessionManager _sessionManager;

		public CommunityService(IRestApiClient restApiClient, ISessionManager sessionManager)
		{
			_restApiClient = restApiClient;
			_sessionManager = sessionManager;
		}

		/// <summary>
		/// A venue must already be set in the session, because VenueId.Value is read. The topic is
		/// attributed to the current registration.
		/// </summary>
		public async Task CreateCommunityTopic(string title, string description)
		{
			await _restApiClient.PostAsync<string, CreateCommunityWallTopicRequest>(
				$"CommunityWall/CreateCommunityTopic",
				new CreateCommunityWallTopicRequest()
				{
					VenueId = _sessionManager.VenueId.Value,
					Topic = title,
					Description = description,
					CreatedBy = _sessionManager.Registration.RegistrationId
				});
		}

		/// <summary>
		/// The image is passed through unchanged, so the default null posts a comment with no
		/// image.
		/// </summary>
		public async Task CreateCommunityTopicComment(int communityTopicId, string comment, ImageDTO image = null)
		{
			await _restApiClient.PostAsync<string, CreateCommunityWallTopicCommentRequest>(
				$"CommunityWall/CreateCommunityTopicComment",
				new CreateCommunityWallTopicCommentRequest()
				{
					CommunityTopicId = communityTopicId,
					Comment = comment,
					Image = image,
					CreatedBy = _sessionManager.Registration.RegistrationId
				});
		}

		public async Task<List<TopicDTO>> GetCommunityTopics()
		{
			return await _restApiClient.GetAsync<List<TopicDTO>>($"CommunityWall/GetCommunityTopics?venueId={_sessionManager.VenueId.Value}", ERestServiceType.QueryService);
		}

		/// <summary>
		/// Only the topic's CommunityWallTopicId goes into the query, so no other topic fields are
		/// needed.
		/// </summary>
		public async Task<List<TopicCommentDTO>> GetCommunityTopicComments(TopicDTO topic)
		{
			return await _restApiClient.GetAsync<List<TopicCommentDTO>>($"CommunityWall/GetCommunityTopicComments?topicId={topic.CommunityWallTopicId}", ERestServiceType.QueryService);
		}

		/// <summary>
		/// The server decides permission from the session's venue and the registration's badge
		/// type.
		/// </summary>
		public async Task<bool> CanCreateCommunityWallTopic()
		{
			return await _restApiClient.GetAsync<bool>($"CommunityWall/CanCreateCommunityWallTopic?venueId={_sessionManager.VenueId.Value}&badgeTypeId={_sessionManager.Registration.BadgeTypeId}", ERestServiceType.QueryService);
		}
	}
}
