using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Settings kept as JSON files in the app's private files folder, which no other app can read.
    /// The files are plain JSON: the Android host of this build has no KeyStore to encrypt them with.
    /// </summary>
    public class AndroidKeychainSettings : ISettings
    {
        private readonly JsonSerializer _serializer = JsonConstants.CreateSerializer();
        private readonly string _folder;

        public AndroidKeychainSettings(Context context)
        {
            _folder = context.FilesDir.AbsolutePath;
        }

        public Task<T> Read<T>(string fileName) where T : new()
        {
            return Task.Run(() =>
            {
                var path = Path.Combine(_folder, fileName);
                // A name never written reads as a new T.
                if (!File.Exists(path))
                    return new T();

                using (var reader = new JsonTextReader(File.OpenText(path)))
                {
                    return _serializer.Deserialize<T>(reader);
                }
            });
        }

        public Task Write<T>(string fileName, T obj) where T : new()
        {
            return Task.Run(() =>
            {
                using (var writer = new JsonTextWriter(File.CreateText(Path.Combine(_folder, fileName))))
                {
                    _serializer.Serialize(writer, obj);
                }
            });
        }
    }
}
