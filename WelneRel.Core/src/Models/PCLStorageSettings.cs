/*
 * Reads and writes settings objects as JSON files in a PCLStorage local-storage folder, using one
 * shared Json.NET serializer. The folder named by FolderName, Documents by default, is opened or
 * created on every call, so FolderName may change between calls.
 */
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PCLStorage;
using FileAccess = PCLStorage.FileAccess;

namespace WelneRel.Core.Models
{
    public class PCLStorageSettings : ISettings
    {
        private readonly JsonSerializer _serializer = JsonConstants.CreateSerializer();

        public PCLStorageSettings()
        {
            FolderName = "Documents";
        }

        private Task<IFolder> GetFolder()
        {
            return FileSystem.Current.LocalStorage.CreateFolderAsync(FolderName, CreationCollisionOption.OpenIfExists);
        }

        public string FolderName { get; set; }
         
        public async Task<T> Read<T>(string fileName) where T : new()
        {
            IFolder folder = await GetFolder();

            // A missing file yields a fresh default T rather than an error.
            if (await folder.CheckExistsAsync(fileName) != ExistenceCheckResult.FileExists)
                return new T();

            IFile file = await folder.GetFileAsync(fileName);

            using (Stream stream = await file.OpenAsync(FileAccess.Read))
            using (StreamReader reader = new StreamReader(stream))
            using (JsonTextReader jsonReader = new JsonTextReader(reader))
            {
                // Disposing the reader chain closes the file stream once the object has been read.
                return _serializer.Deserialize<T>(jsonReader);
            }
        }

        public async Task Write<T>(string fileName, T obj) where T : new()
        {
            IFolder folder = await GetFolder();
            // Any existing file is replaced, so each write stores only the given object.
            IFile file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);

            using (Stream fileStream = await file.OpenAsync(FileAccess.ReadAndWrite))
            using (StreamWriter writer = new StreamWriter(fileStream))
            using (JsonTextWriter jsonWriter = new JsonTextWriter(writer))
            {
                _serializer.Serialize(jsonWriter, obj);
            }
        }
    }
}
