/*
 * Keeps a local repository of venue data groups in step with the query service. GetLastSyncDate
 * takes the newest LastModifiedDate held locally, and that date fits DownloadRecords' lastSyncDate
 * filter. DownloadRecords fetches the session venue's groups and saves or updates each one
 * locally. GetDbVenueDataGroups reads the stored groups back, sorted by Order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.VenueDataGroup;

namespace RenreLia.Services
{
	public class VenueDataGroupService : IVenueDataGroupService, IOfflineService
	{

		private readonly IRestApiClient _restApiClient;
		private readonly ISessionManager _sessionManager;
		private readonly IRepository<VenueDataGroupDTO> _venueDataGroupRepository;

		public VenueDataGroupService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<VenueDataGroupDTO> venueDataGroupRepository)
		{
			_restApiClient = restApiClient;
			_sessionManager = sessionManager;
			_venueDataGroupRepository = venueDataGroupRepository;
		}

		public async Task<List<VenueDataGroupDTO>> GetDbVenueDataGroups()
		{
			var venueDataGroups = await _venueDataGroupRepository.GetAll();
			// OrderBy is stable, so groups with equal Order keep the repository's order.
			return venueDataGroups.OrderBy(z => z.Order).ToList();
		}

		public async Task<DateTime?> GetLastSyncDate()
		{
			var venueDataGroups = await _venueDataGroupRepository.GetAll();

			// An empty repository yields null.
			return venueDataGroups.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
		}

		public async Task DownloadRecords(DateTime? lastSyncDate)
		{
			List<VenueDataGroupDTO> venueDataGroupData;
			// A null date requests every group for the venue. Otherwise the date is sent in
			// invariant-culture form with four fractional-second digits, so it does not depend on
			// device culture.
			if (lastSyncDate != null)
				venueDataGroupData = await _restApiClient.GetAsync<List<VenueDataGroupDTO>>(
					$"VenueDataGroup/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
			else
				venueDataGroupData =
					await _restApiClient.GetAsync<List<VenueDataGroupDTO>>(
						$"VenueDataGroup/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

			// Each record is awaited in turn, so updates already saved stay saved if a later one
			// fails.
			foreach (var item in venueDataGroupData)
				await _venueDataGroupRepository.SaveOrUpdate(item);
		}
	}
}
