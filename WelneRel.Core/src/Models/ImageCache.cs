/*
 * Keeps a local disk cache of images described by ImageAsset entries, and downloads each over HTTP
 * only when its .png is missing or its stored revision differs. LoadUrls replaces the in-memory
 * asset map and prefetches the required assets through GetFile, running several at once. GetFile
 * and Delete share one SemaphoreSlim per image name, created under _lock, so work on the same name
 * runs one at a time while different names proceed together. Each image is stored as a .png plus a
 * .rev file holding the revision text it was downloaded for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PCLStorage;
using FileAccess = PCLStorage.FileAccess;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models {
    public class ImageCache {
        /// <summary>
        /// Limit handed to ForEachAsync for how many required assets are fetched at once.
        /// </summary>
        private const int MaxParallelism = 4;

        /// <summary>
        /// Guards only the _locks dictionary; the per-name semaphores themselves are awaited
        /// outside it.
        /// </summary>
        protected readonly object _lock = new object();
        protected readonly HttpClient _client = new HttpClient();
        protected Dictionary<string, ImageAsset> _assets = new Dictionary<string, ImageAsset>();
        /// <summary>
        /// One semaphore per image name, created on first use and kept for the life of the cache.
        /// </summary>
        protected readonly Dictionary<string, SemaphoreSlim> _locks = new Dictionary<string, SemaphoreSlim>();
        protected const string FolderName = "Images";

        /// <summary>
        /// Passed as the second format argument when building the download URL.
        /// </summary>
        public string Scale { get; set; } = "100";

        /// <summary>
        /// The callback first reports (null, 0, total), then once per required asset with the
        /// running count and its local path, or null if fetching that asset failed.
        /// </summary>
        public virtual async Task LoadUrls(ImageAsset[] assets, Action<string, int, int> imageCallback = null) {
            if (assets != null) {
                // A duplicate Id keeps the last asset with that Id. The map is swapped in whole
                // before downloading so GetFile can find every new Id.
                var d = new Dictionary<string, ImageAsset>();
                foreach (var asset in assets) {
                    d[asset.Id] = asset;
                }
                _assets = d;
            }

            // When no array is given, the assets already loaded are used.
            var requiredAssets = (assets ?? _assets.Values.ToArray()).Where(a => a.Required).ToArray();
            int count = 0;
            imageCallback?.Invoke(null, 0, requiredAssets.Length);
            await requiredAssets.ForEachAsync(MaxParallelism, async i => {
                string file = null;
                // Failures are swallowed so one bad asset does not stop the others, and the
                // callback gets a null path for it.
                try {
                    file = await GetFile(i.Id);
                } catch {}
                imageCallback?.Invoke(file, ++count, requiredAssets.Length);
            });
        }

        private Task<IFolder> GetFolder(CancellationToken cancellationToken) {
            return FileSystem.Current.LocalStorage.CreateFolderAsync(FolderName, CreationCollisionOption.OpenIfExists, cancellationToken);
        }

        public ImageAsset GetAsset(string imageName) {
            // Null, empty and unknown names all give null rather than throwing.
            if (string.IsNullOrEmpty(imageName)) return null;
            ImageAsset asset;
            _assets.TryGetValue(imageName, out asset);
            return asset;
        }

        public virtual async Task Delete(string imageName) {
            SemaphoreSlim locker;
            lock (_lock) {
                if (!_locks.TryGetValue(imageName, out locker)) {
                    _locks[imageName] = locker = new SemaphoreSlim(1, 1);
                }
            }

            // Waits for any GetFile of the same name to finish, so a file is not removed in the
            // middle of a download.
            await locker.WaitAsync();
            try {
                var folder = await GetFolder(CancellationToken.None);
                // Each delete is tried separately, so a missing .png still lets the .rev be
                // removed.
                try {
                    var file = await folder.GetFileAsync(imageName + ".png");
                    await file.DeleteAsync();
                } catch { }

                try {
                    var revFile = await folder.GetFileAsync(imageName + ".rev");
                    await revFile.DeleteAsync();
                }
                catch { }
            }
            finally {
                locker.Release();
            }
        }

        /// <summary>
        /// Checks only the in-memory asset map, not whether a file is on disk.
        /// </summary>
        public bool Exists(string imageName) => _assets.ContainsKey(imageName);

        public virtual async Task<string> GetFile(string imageName, CancellationToken cancellationToken = default(CancellationToken)) {
            ImageAsset asset;
            // Only names in the asset map can be fetched, because their Url and Revision come from
            // it.
            if (!_assets.TryGetValue(imageName, out asset)) {
                throw new ArgumentException(imageName + " not found!");
            }

            SemaphoreSlim locker;
            lock (_lock) {
                if (!_locks.TryGetValue(imageName, out locker)) {
                    _locks[imageName] = locker = new SemaphoreSlim(1, 1);
                }
            }

            await locker.WaitAsync(cancellationToken);
            try {
                var fileName = imageName + ".png";
                var revisionName = imageName + ".rev";
                var folder = await GetFolder(cancellationToken);
                var exists = await folder.CheckExistsAsync(fileName, cancellationToken);
                // The cached file is reused only when the .png exists and the .rev text equals
                // asset.Revision; otherwise it is downloaded again.
                if (exists != ExistenceCheckResult.FileExists ||
                    !await IsCurrentRevision(folder, asset, revisionName, cancellationToken)) {
                    // Download
                    var request = new HttpRequestMessage(HttpMethod.Get, string.Format(asset.Url, imageName, Scale));
                    var response = await _client.SendAsync(request, cancellationToken);
                    response.EnsureSuccessStatusCode();

                    using (var httpStream = await response.Content.ReadAsStreamAsync()) {
                        var file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting, cancellationToken);
                        using (var fileStream = await file.OpenAsync(FileAccess.ReadAndWrite, cancellationToken)) {
                            await httpStream.CopyToAsync(fileStream, 4096, cancellationToken);
                        }

                        // The revision is written only after the image copy completes, so a
                        // matching .rev implies a fully written .png.
                        var revFile = await folder.CreateFileAsync(revisionName, CreationCollisionOption.ReplaceExisting, cancellationToken);
                        using (var fileStream = await revFile.OpenAsync(FileAccess.ReadAndWrite, cancellationToken)) {
                            using (var writer = new StreamWriter(fileStream)) {
                                await writer.WriteAsync(asset.Revision);
                            }
                        }
                        return file.Path;
                    }
                }

                var downloadedFile = await folder.GetFileAsync(fileName, cancellationToken);
                return downloadedFile.Path;
            }
            catch {
                // Removes any partial .png or .rev before rethrowing. Delete waits on this same
                // semaphore, so its removal runs only after the finally block releases it.
                Delete(imageName);
                throw;
            }
            finally {
                locker.Release();
            }
        }

        /// <summary>
        /// A missing .rev file, or any error while reading it, counts as out of date and forces a
        /// fresh download.
        /// </summary>
        private async Task<bool> IsCurrentRevision(IFolder folder, ImageAsset asset, string revisionName, CancellationToken cancellationToken) {
            try {
                var revExists = await folder.CheckExistsAsync(revisionName, cancellationToken);
                if (revExists == ExistenceCheckResult.FileExists) {
                    var file = await folder.GetFileAsync(revisionName, cancellationToken);

                    using (var fileStream = await file.OpenAsync(FileAccess.Read, cancellationToken)) {
                        using (var reader = new StreamReader(fileStream)) {
                            var rev = await reader.ReadToEndAsync();
                            return asset.Revision == rev;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
    }
}
