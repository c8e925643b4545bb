// Stands in for PCLStorage: real folders and files under the app's local data folder.
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        public IFolder LocalStorage { get; } = new LocalFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RenreLia"));
    }

    public interface IFolder
    {
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);

        Task<ExistenceCheckResult> CheckExistsAsync(string name);

        Task<IFile> GetFileAsync(string name);

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public interface IFile
    {
        Task<Stream> OpenAsync(FileAccess fileAccess);
    }

    public enum CreationCollisionOption
    {
        ReplaceExisting,
        OpenIfExists
    }

    public enum FileAccess
    {
        Read,
        ReadAndWrite
    }

    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists
    }

    internal class LocalFolder : IFolder
    {
        private readonly string _path;

        public LocalFolder(string path)
        {
            _path = path;
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
        {
            var path = Path.Combine(_path, desiredName);
            if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(path))
                Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            return Task.FromResult<IFolder>(new LocalFolder(path));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var path = Path.Combine(_path, name);
            var result = File.Exists(path) ? ExistenceCheckResult.FileExists : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound;
            return Task.FromResult(result);
        }

        public Task<IFile> GetFileAsync(string name)
        {
            // Nothing checks that the file exists, so a missing name fails only when opened for
            // reading, where PCLStorage's GetFileAsync throws FileNotFoundException at once.
            return Task.FromResult<IFile>(new LocalFile(Path.Combine(_path, name)));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = Path.Combine(_path, desiredName);
            Directory.CreateDirectory(_path);
            if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(path))
                File.Create(path).Dispose();
            return Task.FromResult<IFile>(new LocalFile(path));
        }
    }

    internal class LocalFile : IFile
    {
        private readonly string _path;

        public LocalFile(string path)
        {
            _path = path;
        }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            // ReadAndWrite creates a missing file here through OpenOrCreate, where PCLStorage
            // opens only an existing file.
            Stream stream = fileAccess == FileAccess.Read
                ? File.OpenRead(_path)
                : new FileStream(_path, FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
            return Task.FromResult(stream);
        }
    }
}
