// Replacement of the PCLStorage package (not served here): a file.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFile
    {
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken));
        Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
