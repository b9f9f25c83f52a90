// Replacement of the PCLStorage package (not served here): a folder.
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// PCLStorage's IFolder also has Name, Path, listings and DeleteAsync; this one lacks them.
    /// </summary>
    public interface IFolder
    {
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
        Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
        Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
    }
}
