// Replacement of the PCLStorage package (not served here): the file system, over System.IO.
using System;
using System.IO;

namespace PCLStorage
{
    /// <summary>
    /// LocalStorage is the folder named by WELNEREL_LOCAL_STORAGE, else "WelneRel" in the user's
    /// local application data.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public const string LocalStorageVariable = "WELNEREL_LOCAL_STORAGE";

        public static IFileSystem Current { get; } = new FileSystem();

        public IFolder LocalStorage
        {
            get
            {
                var path = Environment.GetEnvironmentVariable(LocalStorageVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WelneRel");
                return new FileSystemFolder(path);
            }
        }
    }
}
