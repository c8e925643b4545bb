/*
 * Fetches the current event date from the Event endpoint through the shared REST client, without
 * naming a service type as the community queries do.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model;
using System;
using System.Threading.Tasks;

namespace RenreLia.Services
{
	public class EventService : IEventService
	{
		private readonly IRestApiClient _restApiClient;

		public EventService(IRestApiClient restApiClient)
		{
			_restApiClient = restApiClient;
		}

		#region Implementation of IEventService

		public async Task<DateTime> GetCurrentEventDate()
		{
			return await _restApiClient.GetAsync<DateTime>("Event/GetCurrentEventDate");
		}

		#endregion
	}
}
