// Replacement of the PCLStorage package (not served here): a file of the local disk.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The token is ignored here; PCLStorage checks it and opens the stream off the calling
        /// thread.
        /// </summary>
        public Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            Stream stream = fileAccess == FileAccess.Read
                ? new FileStream(Path, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read)
                : new FileStream(Path, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.None);
            return Task.FromResult(stream);
        }

        public Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!File.Exists(Path))
                throw new FileNotFoundException("File not found: " + Path, Path);
            File.Delete(Path);
            return Task.FromResult(true);
        }
    }
}
