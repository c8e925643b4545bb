/*
 * Keeps a local copy of the floor plan image named by the FloorPlan local setting and returns it
 * as base64 text. GetImageFile turns the setting's Guid into a download URI. It returns the cached
 * "<guid>.png" from the RenreLia folder in local storage when that file exists, and otherwise
 * downloads the bytes and stores them base64-encoded. GetImageBase64 reads that text back
 * unchanged, and DownloadRecords runs the same path to fill the cache during an offline sync.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Model.Configuration;
using PCLStorage;

namespace RenreLia.Services
{
    public class FloorPlanService : IFloorPlanService, IOfflineService
    {
        private readonly IConfigurationService _configurationService;
        private readonly IImageUriProvider _imageUriProvider;

        public FloorPlanService(IConfigurationService configurationService, IImageUriProvider imageUriProvider)
        {
            _configurationService = configurationService;
            _imageUriProvider = imageUriProvider;
        }
        public async Task<string> GetImageBase64()
        {
            var imageFile = await GetImageFile();
            // When no floor plan is configured, the result is an empty string, not null.
            if (imageFile == null) return string.Empty;

            // The file holds base64 text rather than PNG bytes, so reading it as text gives the
            // result directly.
            using (var stream = new StreamReader(await imageFile.OpenAsync(PCLStorage.FileAccess.Read)))
            {
                return await stream.ReadToEndAsync();
            }
        }

        private async Task<IFile> GetImageFile()
        {
            string uri;
            var imageFileGuid = await _configurationService.GetLocalSettingValue<Guid?>(ESettingType.FloorPlan);
            if (imageFileGuid != null)
            {
                uri = _imageUriProvider.GetUri(imageFileGuid.Value, null, null).ToString();
            }
            else
            {
                return null;
            }
            var folder = await FileSystem.Current.LocalStorage.CreateFolderAsync("RenreLia", CreationCollisionOption.OpenIfExists);

            // A cached file is reused as it is, so later calls for the same Guid make no network
            // request.
            if (await folder.CheckExistsAsync(imageFileGuid + ".png") == ExistenceCheckResult.FileExists)
            {
                return await folder.GetFileAsync(imageFileGuid + ".png");
            }

            var http = new HttpClient();

            var response = await http.GetByteArrayAsync(uri);
            // The bytes are encoded before writing so that the file matches what GetImageBase64
            // reads back.
            var imageText = Convert.ToBase64String(response);

            // Created only once the download is through, so a failed download leaves no empty cache.
            var imageFile = await folder.CreateFileAsync(imageFileGuid + ".png", CreationCollisionOption.ReplaceExisting);

            using (var stream = new StreamWriter(await imageFile.OpenAsync(PCLStorage.FileAccess.ReadAndWrite)))
            {
                await stream.WriteAsync(imageText);
            }
            return imageFile;
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            // This always reports the current time as the last sync date.
            return DateTime.Now;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // The lastSyncDate argument is ignored, and a download runs only when no cached file
            // exists yet.
            await GetImageFile();
        }
    }
}
