/*
 * Refreshes the settings and reads one locally stored setting, either as a string or converted to
 * a requested type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Configuration;

namespace RenreLia.Interfaces
{
    public interface IConfigurationService
    {
        Task UpdateSettings();
        Task<string> GetLocalSettingValue(ESettingType settingType);
        Task<TResult> GetLocalSettingValue<TResult>(ESettingType settingType);
    }
}
