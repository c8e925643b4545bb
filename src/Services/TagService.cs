/*
 * Mirrors the current event's tags from the query service into a local repository and serves the
 * visible ones. GetLastSyncDate gives the newest stored modification stamp, which DownloadRecords
 * can pass to request only later changes before saving each returned tag.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Tag;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class TagService : ITagService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<TagDTO> _tagRepository;

        public TagService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<TagDTO> tagRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _tagRepository = tagRepository;
        }

        public async Task<List<TagDTO>> GetDbTags()
        {
            // OrderBy is a stable sort, so tags that share the same Order value keep the name
            // order from GetAllOrdered.
            return (await _tagRepository.GetAllOrdered(s=>s.Name)).Where(s => s.IsVisible).OrderBy(s => s.Order).ToList();
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            var allTags = await _tagRepository.GetAll();
            // Null when no tags are stored, so the next download requests the whole list.
            return allTags.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            List<TagDTO> allTags;
            if (lastSyncDate != null)
                allTags = await _restApiClient.GetAsync<List<TagDTO>>($"Tag/GetAll?eventId={_sessionManager.Event.Id}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
            else
                allTags = await _restApiClient.GetAsync<List<TagDTO>>($"Tag/GetAll?eventId={_sessionManager.Event.Id}", ERestServiceType.QueryService);

            foreach (var item in allTags)
            {
                await _tagRepository.SaveOrUpdate(item);
            }
        }
    }
}
