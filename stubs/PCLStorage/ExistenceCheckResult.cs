// Replacement of the PCLStorage package (not served here): what a name in a folder is.
namespace PCLStorage
{
    public enum ExistenceCheckResult
    {
        NotFound,
        FileExists,
        FolderExists,
    }
}
