/*
 * Keeps downloaded images as .png files in an "Images" folder under the personal folder, each
 * beside a .rev file holding the revision it was fetched at. GetFile looks up the asset, takes a
 * per-name semaphore from the shared _locks table, and downloads only when the file is absent or
 * its stored revision differs from the asset's. Delete removes both files under the same per-name
 * semaphore, so a download and a delete for one name are serialized.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Xamarin.Forms;
using System.IO;
using System.Threading;

namespace WelneRel.Core.Models
{
    public class ImageCacheSync : ImageCache
    {
        readonly object _directoryLock = new object();

        public ImageCacheSync()
        {
        }

        string GetFolder()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Images");
            lock (_directoryLock)
            {
                // The folder is created on first use; later calls only check that it exists.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }

            return path;
        }

        public async override Task Delete(string imageName)
        {
            SemaphoreSlim locker;
            lock (_lock)
            {
                // Semaphores are created lazily per image name under _lock, so two callers for one
                // name share the same SemaphoreSlim(1, 1) and run one at a time, while different
                // names proceed in parallel.
                if (!_locks.TryGetValue(imageName, out locker))
                    _locks[imageName] = locker = new SemaphoreSlim(1, 1);
            }

            await locker.WaitAsync();

            try
            {
                var root = GetFolder();
                // Any failure is swallowed, so a missing .png does not stop the .rev from being
                // deleted.
                try { File.Delete(Path.Combine(root, imageName + ".png")); } catch {}
                try { File.Delete(Path.Combine(root, imageName + ".rev")); } catch {}
            }
            finally
            {
                locker.Release();
            }
        }

        public override async Task<string> GetFile(string imageName, CancellationToken cancellationToken = default(CancellationToken))
        {
            ImageAsset asset;
			// Only names registered in _assets can be fetched; any other name throws before a lock
			// is taken.
			if (!_assets.TryGetValue(imageName, out asset))
			{
				throw new ArgumentException(imageName + " not found!");
			}

            string fileName = imageName + ".png";
            var root = GetFolder();
            var path = Path.Combine(root, fileName);
            var revisionName = Path.Combine(root, imageName + ".rev");

            SemaphoreSlim locker;
            lock (_lock)
            {
                if (!_locks.TryGetValue(imageName, out locker))
                    _locks[imageName] = locker = new SemaphoreSlim(1, 1);
            }

            await locker.WaitAsync(cancellationToken);

            try
            {
                if (!File.Exists(path) || !IsCurrentRevision(asset, revisionName))
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, string.Format(asset.Url, imageName, Scale));
                    HttpResponseMessage response = await _client.SendAsync(request, cancellationToken);

                    response.EnsureSuccessStatusCode();

                    using (var httpStream = await response.Content.ReadAsStreamAsync())
                    {
                        using (var fileStream = File.Create(path))
                        {
                            await httpStream.CopyToAsync(fileStream, 4096, cancellationToken);
                        }

                        // The revision is written only after the copy completes, so an interrupted
                        // download leaves no matching .rev and is fetched again next time.
                        File.WriteAllText(revisionName, asset.Revision);
                    }
                }
            }
            catch
            {
                Delete(imageName);
                throw;
            }
            finally
            {
                locker.Release();
            }

            return path;
        }

        bool IsCurrentRevision(ImageAsset asset, string revisionName)
        {
            try
            {
                // A missing or unreadable .rev counts as stale, which forces a download.
                if (File.Exists(revisionName))
                {
                    var revision = File.ReadAllText(revisionName);
                    return asset.Revision == revision;
                }
            }
            catch { }

            return false;
        }
    }
}
