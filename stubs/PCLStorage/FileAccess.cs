// Replacement of the PCLStorage package (not served here): how a file is opened.
namespace PCLStorage
{
    public enum FileAccess
    {
        Read,
        ReadAndWrite,
    }
}
