/*
 * Wraps two form endpoints of the REST client: one reads the form questions, the other posts
 * answered questions back, and neither keeps any state beyond the injected client.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Form;
using RenreLia.Model.Registrations;

namespace RenreLia.Services
{
    public class FormService : IFormService
    {
        private readonly IRestApiClient _restApiClient;

        public FormService(IRestApiClient restApiClient)
        {
            _restApiClient = restApiClient;
        }

        public Task<RenreLiaFormDataDTO> GetRenreLiaFormData()
        {
            return _restApiClient
                .GetAsync<RenreLiaFormDataDTO>("Form/GetRenreLiaFormQuestions", ERestServiceType.DefaultService);
        }

        /// <summary>
        /// The list is wrapped in a SaveAnswersRequest rather than posted bare, and the raw string
        /// result comes back inside a RestResult instead of being unwrapped here.
        /// </summary>
        public Task<RestResult<string>> SaveAnswers(List<CardQuestionDTO> questions)
        {
            return _restApiClient.PostAsync<string, SaveAnswersRequest>("Form/SaveAnswers",
                    new SaveAnswersRequest
                    {
                        Questions = questions
                    }, false);
        }
    }
}
