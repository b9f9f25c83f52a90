using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Loads a Forms file image into a bitmap from the app's drawable of that name, as Xamarin.Forms
    /// does. Bitmaps are shared through one BitmapCache, which records each caller so that a bitmap
    /// stays while a view that shows it lives.
    /// </summary>
    public class ImageHandler
    {
        private static readonly Lazy<BitmapCache> _cache = new Lazy<BitmapCache>(() => new BitmapCache());

        /// <summary>
        /// Gives null for an image that is not a named file or has no drawable.
        /// </summary>
        public async Task<Bitmap> LoadImageAsync(ImageSource imageSource, Java.Lang.Object caller, Context context, CancellationToken cancellationToken)
        {
            var file = (imageSource as FileImageSource)?.File;
            if (string.IsNullOrEmpty(file))
                return null;

            var bitmap = _cache.Value.Get(file, caller);
            if (bitmap != null)
                return bitmap;

            var id = GetDrawableId(file);
            if (id == 0)
                return null;

            bitmap = await Task.Run(() => BitmapFactory.DecodeResource(context.Resources, id), cancellationToken);
            if (bitmap != null)
                _cache.Value.Put(file, bitmap, caller);
            return bitmap;
        }

        /// <summary>
        /// The drawable is named like the file without folder and extension, in any case.
        /// </summary>
        private static int GetDrawableId(string file)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(file);
            var field = typeof(Resource.Drawable).GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return field == null ? 0 : (int)field.GetValue(null);
        }
    }
}
