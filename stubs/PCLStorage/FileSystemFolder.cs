// Replacement of the PCLStorage package (not served here): a folder of the local disk.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The option is ignored here, so ReplaceExisting keeps the folder and its contents, while
        /// PCLStorage's desktop version deletes an existing folder first.
        /// </summary>
        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The callers only open the folder if it exists (OpenIfExists).
            var path = System.IO.Path.Combine(Path, desiredName);
            Directory.CreateDirectory(path);
            return Task.FromResult<IFolder>(new FileSystemFolder(path));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            var result = File.Exists(path) ? ExistenceCheckResult.FileExists
                : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound;
            return Task.FromResult(result);
        }

        public Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found: " + path, path);
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            Directory.CreateDirectory(Path);
            var path = System.IO.Path.Combine(Path, desiredName);
            // ReplaceExisting truncates; OpenIfExists keeps the content.
            using (new FileStream(path, option == CreationCollisionOption.ReplaceExisting ? FileMode.Create : FileMode.OpenOrCreate)) { }
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }
    }
}
