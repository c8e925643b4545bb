// Stands in for Plugin.Media: the camera and the gallery give back the photo file the device was handed.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        /// <summary>
        /// The file the next photo taken or picked is; null means the user cancels. Each photo
        /// uses it up.
        /// </summary>
        public static string NextPhotoPath { get; set; }

        public static MediaImplementation Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>
        /// Stores the photo the camera sees under the app's local folder, in the options' Directory
        /// and Name, as the camera app would.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var source = TakeNextPhotoPath();
            if (source == null)
                return Task.FromResult<MediaFile>(null);

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RenreLia", options.Directory ?? string.Empty);
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, options.Name ?? Path.GetFileName(source));
            File.Copy(source, path, true);
            return Task.FromResult(new MediaFile(path));
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            var source = TakeNextPhotoPath();
            return Task.FromResult(source == null ? null : new MediaFile(source));
        }

        private static string TakeNextPhotoPath()
        {
            var path = CrossMedia.NextPhotoPath;
            CrossMedia.NextPhotoPath = null;
            return path;
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }

        public string Name { get; set; }

        public PhotoSize PhotoSize { get; set; }

        public CameraDevice DefaultCamera { get; set; }
    }

    public enum PhotoSize
    {
        Large
    }

    public enum CameraDevice
    {
        Rear,
        Front
    }
}
