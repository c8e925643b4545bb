/*
 * Checks each requested permission and does nothing more if all are granted. Otherwise it shows
 * the rationale, asks only for the missing ones and succeeds if every one of them was granted; if
 * not, it shows the not-granted alert and returns false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using RenreLia.Interfaces;
using RenreLia.Resources;
using Xamarin.Forms;

namespace RenreLia.Infrastructure
{
    /// <summary>
    /// Asks for the permissions that are not granted yet, after showing why; a refusal shows the
    /// not-granted message.
    /// </summary>
    public class PermissionManager : IPermissionManager
    {
        /// <summary>
        /// An empty permission list leaves nothing missing, so the method returns true without any
        /// dialog.
        /// </summary>
        public async Task<bool> CheckAndAskIfNeeded(string rationaleMessage, string notGrantedMessage, params Permission[] permissions)
        {
            var missing = new List<Permission>();
            foreach (var permission in permissions)
            {
                if (await CrossPermissions.Current.CheckPermissionStatusAsync(permission) != PermissionStatus.Granted)
                {
                    missing.Add(permission);
                }
            }
            if (missing.Count == 0)
            {
                return true;
            }

            // The rationale alert is awaited before the system prompt, so the user has dismissed
            // it before being asked.
            await Application.Current.MainPage.DisplayAlert(AppResource.Global_Alert, rationaleMessage, AppResource.Global_OK);
            var results = await CrossPermissions.Current.RequestPermissionsAsync(missing.ToArray());
            // The results hold only the permissions that were requested; a single one that is not
            // granted makes the whole check fail.
            if (results.Values.All(status => status == PermissionStatus.Granted))
            {
                return true;
            }

            await Application.Current.MainPage.DisplayAlert(AppResource.Global_Alert, notGrantedMessage, AppResource.Global_OK);
            return false;
        }
    }
}
