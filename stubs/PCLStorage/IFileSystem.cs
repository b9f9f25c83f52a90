// Replacement of the PCLStorage package (not served here): the file system interface.
namespace PCLStorage
{
    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }
}
