using System;
using System.Collections.Generic;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Graphics;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Size-bounded bitmap cache that records which callers used each key. It holds them through
    /// weak references so that cached entries don't keep views alive.
    /// </summary>
    public class BitmapCache : LruCache<string, Bitmap>
    {
        static int GetCacheSize()
        {
            // Get max available VM memory, exceeding this amount will throw an
            // OutOfMemory exception.
            int cacheSize = ((ActivityManager)Xamarin.Forms.Forms.Context.GetSystemService(Context.ActivityService)).MemoryClass;
            // MemoryClass is in megabytes, and half of it is converted to bytes to match SizeOf.
            // For example, 64 becomes 32 * 1024 * 1024 = 33,554,432. Integer division drops odd
            // halves, so 65 also gives 32.
            return cacheSize / 2 * 1024 * 1024;
        }

        const string AlwaysKeep = "MapBACKGROUND";
        object _lock = new object();
        readonly Dictionary<string, List<WeakReference>> _callers = new Dictionary<string, List<WeakReference>>();

        public BitmapCache() : base(GetCacheSize())
        {
        }

        public Bitmap Get(string key, Java.Lang.Object caller)
        {
            lock (_lock)
            {
                var bmp = base.Get(key);
                // A caller is recorded only when the lookup hits.
                if (bmp != null)
                    AddCaller(key, caller);
                return bmp;
            }
        }

        public void Put(string key, Bitmap value, Java.Lang.Object caller)
        {
            lock (_lock)
            {
                AddCaller(key, caller);
                base.Put(key, value);
            }
        }

        protected override int SizeOf(string key, Bitmap value)
        {
            // The cache size will be measured in bytes rather than number of items.
            return value.ByteCount;
        }

        private void AddCaller(string key, Java.Lang.Object caller)
        {
            if (caller == null)
                return;

            // This key is always reported in use, so its callers are never tracked.
            if (key == AlwaysKeep)
                return; // always keep

            // can never hold onto a strong reference to the caller
            List<WeakReference> callers;
            if (_callers.TryGetValue(key, out callers))
                callers.Add(new WeakReference(caller));
            else
                _callers[key] = new List<WeakReference> { new WeakReference(caller) };
        }

        protected override bool IsInUse(string key, Bitmap value)
        {
            if (key == AlwaysKeep)
                return true; // always keep

            // if any of the callers are still alive, then keep the value
            List<WeakReference> callers;
            if (_callers.TryGetValue(key, out callers))
            {
                // The loop walks backwards so that RemoveAt does not shift entries that have not
                // been checked yet.
                for (int i = callers.Count - 1; i >= 0; i--)
                    if (callers[i].IsAlive)
                        return true;
                    else
                        callers.RemoveAt(i); // purge dead references
            }

            return false;
        }

        protected override void EntryEvicted(string key, Bitmap value)
        {
            if (value != null)
            {
                // If an entry's value is null, do not recycle because bitmap is not allocated
                value.Recycle();
                // Recycle runs before Dispose because the managed wrapper cannot be used once it
                // has been disposed.
                value.Dispose();
            }
        }

        [Conditional("DEBUG")]
        static void Log(string format, params object[] args)
        {
            Android.Util.Log.Debug("BitmapCache", format, args);
        }
    }
}
