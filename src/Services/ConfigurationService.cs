/*
 * Keeps a local store of venue settings in step with a REST service and reads single values back
 * from that store, optionally parsed to a typed result. UpdateSettings fetches every setting for
 * the session's current venue and saves each one locally; the GetLocalSettingValue overloads query
 * only the local repository, so they return whatever the last update saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;

namespace RenreLia.Services
{
    public class ConfigurationService : IConfigurationService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly IRepository<SettingValueDTO> _settingsValueRepository;
        private readonly ISessionManager _sessionManager;

        public ConfigurationService(IRestApiClient restApiClient, IRepository<SettingValueDTO> settingsValueRepository, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _settingsValueRepository = settingsValueRepository;
            _sessionManager = sessionManager;
        }

        public async Task UpdateSettings()
        {
            List<SettingValueDTO> settings = null;
            
            //We should only update settings, if our session managerhas a valid VenueID
            if (_sessionManager.VenueId.HasValue)
            {
                settings = await _restApiClient.GetAsync<List<SettingValueDTO>>($"Configuration/GetAllSettings?venueId={_sessionManager.VenueId.Value}", ERestServiceType.DefaultService);
            }

            // Covers both the no-venue case and a null response from the client; an empty list
            // saves nothing.
            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    // Each save is awaited before the next one starts.
                    await _settingsValueRepository.SaveOrUpdate(setting);
                }
            }
        }

        public async Task<string> GetLocalSettingValue(ESettingType settingType)
        {
            var settings = await _settingsValueRepository.Get(setting => setting.SettingTypeId == (int) settingType);
            // If several rows share the setting type, the first one returned wins; if there are
            // none, the result is null.
            return settings.FirstOrDefault()?.Value;
        }

        public async Task<TResult> GetLocalSettingValue<TResult>(ESettingType settingType)
        {
            var settings = await _settingsValueRepository.Get(setting => setting.SettingTypeId == (int)settingType);
            var rawValue = settings.FirstOrDefault()?.Value;

            // Only Guid?, string and bool? are handled; any other TResult, including plain Guid or
            // bool, gets its default value.
            if (typeof(TResult) == typeof(Guid?))
            {
                // A missing or unparsable raw value gives null.
                return Guid.TryParse(rawValue, out Guid value) ? (TResult)(object)value : default(TResult);
            }

            if (typeof(TResult) == typeof(string))
            {
                return (TResult)(object)rawValue;
            }

            if (typeof(TResult) == typeof(bool?))
            {
                // bool.TryParse ignores case, so "True" and "false" both parse, while "1" gives
                // null.
                return bool.TryParse(rawValue, out bool value) ? (TResult)(object)value : default(TResult);
            }

            return default(TResult);
        }
    }
}
