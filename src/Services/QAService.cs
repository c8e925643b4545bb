using RenreLia.Interfaces;
using RenreLia.Infrastructure.RestApi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.QA;

namespace RenreLia.Services
{
    /// <summary>
    /// Each call goes straight to the server, and nothing is cached here.
    /// </summary>
    public class QAService : IQAService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public QAService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }
        public async Task<List<Question>> GetDiscussionForSeminarId(Guid seminarId)
        {
            return await _restApiClient.GetAsync<List<Question>>($"QA/GetQuestions?seminarId={seminarId}", ERestServiceType.QueryService);
        }

        public async Task<int?> SendQuestion(Guid seminarId, string message)
        {
            // A failed post (no connection, send error or error status) gives null. The seminar id
            // travels twice, in the query string and in the request body.
            var result = await _restApiClient.PostAsync<string, QuestionRequest>($"QA/SendQuestion?seminarId={seminarId}", new QuestionRequest
            {
                Message = message,
                SeminarId = seminarId
            }, false);
            return result.IsSuccessHttpStatus ? int.Parse(result.Result) : (int?)null;
        }

        public async Task<int?> SaveOrRemoveReaction(int questionId)
        {
            // The reaction is tied to the current session's registration, so this needs a
            // registration set in the session manager before it is called. A failed post gives
            // null.
            var result = await _restApiClient.PostAsync<string, SaveReactionRequest>($"QA/SaveOrRemoveReaction", new SaveReactionRequest()
            {
                DiscussionMessageId = questionId,
                RegistrationId = _sessionManager.Registration.RegistrationId
            }, false);
            return result.IsSuccessHttpStatus ? int.Parse(result.Result) : (int?)null;
        }
    }
}
