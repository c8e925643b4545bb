/*
 * Posts a rating of a seminar or exhibitor to the REST API and, only on a success status, writes
 * the value onto the local profile through the matching repository. SaveRating chooses the
 * endpoint, DTO and repository by rateType. The entity must be the profile type for that rateType,
 * because it is cast with as and then dereferenced.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Rating;
using RenreLia.Model.Seminar;
using System;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class RatingService : IRatingService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly IRepository<SeminarProfile> _seminarProfileRepository;
        private readonly IRepository<ExhibitorProfile> _exhibitorProfileRepository;

        public RatingService(IRestApiClient restApiClient,
            IRepository<SeminarProfile> seminarProfileRepository,
            IRepository<ExhibitorProfile> exhibitorProfileRepository)
        {
            _restApiClient = restApiClient;
            _seminarProfileRepository = seminarProfileRepository;
            _exhibitorProfileRepository = exhibitorProfileRepository;
        }

        public async Task<bool> SaveRating(Guid eventRegistrationId, IRateableEntity entity, ERateType rateType, int value, string description)
        {
            // Stays false for any rateType other than Seminar or Exhibitor, since no case matches
            // and no request is made.
            bool requestResult = false;

            switch (rateType)
            {
                case ERateType.Seminar:
                    var seminarRating = new SeminarRatingDTO()
                    {
                        RegistrationId = eventRegistrationId,
                        Description = description,
                        SeminarId = entity.Id,
                        Value = value
                    };

                    // The response body is typed as string and not read; only IsSuccessHttpStatus
                    // sets the result.
                    requestResult = (await _restApiClient.PostAsync<string, RatingDTO>("Rating/Seminar",
                        seminarRating)).IsSuccessHttpStatus;

                    // The local profile is updated only after the server accepted the rating, so a
                    // failed request leaves the stored Rating unchanged.
                    if (requestResult)
                    {
                        SeminarProfile seminarProfile = entity as SeminarProfile;
                        seminarProfile.Rating = value;

                        await _seminarProfileRepository.SaveOrUpdate(seminarProfile);
                    }

                    break;

                case ERateType.Exhibitor:
                    var exhibitorRating = new ExhibitorRatingDTO()
                    {
                        RegistrationId = eventRegistrationId,
                        Description = description,
                        ExhibitorId = entity.Id,
                        Value = value
                    };

                    requestResult = (await _restApiClient.PostAsync<string, RatingDTO>("Rating/Exhibitor",
                        exhibitorRating)).IsSuccessHttpStatus;

                    // Same flow as the seminar case, using the exhibitor endpoint and repository.
                    if (requestResult)
                    {
                        ExhibitorProfile exhibitorProfile = entity as ExhibitorProfile;
                        exhibitorProfile.Rating = value;

                        await _exhibitorProfileRepository.SaveOrUpdate(exhibitorProfile);
                    }

                    break;
            }

            // True only when the matching POST succeeded; false means either a rejected request or
            // an unhandled rateType.
            return requestResult;
        }
    }
}
