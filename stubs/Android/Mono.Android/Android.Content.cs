// Stand-in for Mono.Android (the Android host), written for this project: Android.Content, its PM/Res namespaces and Android.Resource.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object
	{
		public const string ActivityService = "activity";
		public const string AlarmService = "alarm";
		public const string NotificationService = "notification";
		public const string LayoutInflaterService = "layout_inflater";

		/// <summary>Raised for every activity start (request code -1 for a plain start); the launcher subscribes to it.</summary>
		public static event Action<Context, Intent, int> ActivityStartRequested;

		protected Context () { }
		protected Context (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public abstract Java.Lang.Object GetSystemService (string name);
		public abstract Res.AssetManager Assets { get; }
		public abstract Res.Resources Resources { get; }

		/// <summary>The app's package, as its manifest names it.</summary>
		public virtual string PackageName => (string) PM.PackageManager.Manifest.Attribute ("package");
		public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager ();

		/// <summary>The folder the app's private files are kept in (files beside the program unless set).</summary>
		public static string FilesRoot { get; set; } = Path.Combine (AppContext.BaseDirectory, "files");

		/// <summary>The app's private files folder, made on first use as Android does.</summary>
		public virtual Java.IO.File FilesDir => new Java.IO.File (Directory.CreateDirectory (FilesRoot).FullName);

		public Drawable GetDrawable (int id) => Resources.GetDrawable (id);

		public virtual void StartActivity (Intent intent) => RequestActivityStart (intent, -1);
		public void StartActivity (Type type) => StartActivity (new Intent (this, type));

		protected void RequestActivityStart (Intent intent, int requestCode) => ActivityStartRequested?.Invoke (this, intent, requestCode);
	}

	[Register ("android/content/ContextWrapper", DoNotGenerateAcw = true)]
	public class ContextWrapper : Context
	{
		static readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object> ();
		static readonly Res.Resources _resources = new Res.Resources ();
		static readonly Res.AssetManager _assets = new Res.AssetManager ();

		public ContextWrapper () { }
		public ContextWrapper (Context @base) { BaseContext = @base; }
		protected ContextWrapper (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public Context BaseContext { get; private set; }

		public override Java.Lang.Object GetSystemService (string name)
		{
			if (BaseContext != null)
				return BaseContext.GetSystemService (name);
			if (name == LayoutInflaterService)
				return new Android.Views.LayoutInflater (this);
			lock (_services) {
				if (!_services.TryGetValue (name, out var service)) {
					switch (name) {
					case ActivityService: service = new Android.App.ActivityManager (); break;
					case AlarmService: service = new Android.App.AlarmManager (); break;
					case NotificationService: service = new Android.App.NotificationManager (); break;
					default: return null;
					}
					_services [name] = service;
				}
				return service;
			}
		}

		public override Res.AssetManager Assets => BaseContext?.Assets ?? _assets;
		public override Res.Resources Resources => BaseContext?.Resources ?? _resources;
	}

	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object
	{
		Bundle _extras;

		public Intent () { }
		public Intent (string action) { Action = action; }
		public Intent (Context packageContext, Type type) { ComponentType = type; }
		protected Intent (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual string Action { get; set; }

		/// <summary>The activity, service or receiver class the intent names (the stand-in's form of its component).</summary>
		public Type ComponentType { get; }

		public virtual Bundle Extras => _extras == null ? null : new Bundle (_extras);

		public virtual Intent PutExtra (string name, string value)
		{
			(_extras ?? (_extras = new Bundle ())).PutString (name, value);
			return this;
		}

		public virtual string GetStringExtra (string name) => _extras?.GetString (name);
	}

	[Register ("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver () { }
		protected BroadcastReceiver (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public abstract void OnReceive (Context context, Intent intent);
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
	}
}

namespace Android
{
	/// <summary>The platform's resource ids; the head only aliases the name.</summary>
	public sealed class Resource
	{
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}

	[Flags]
	public enum PackageInfoFlags
	{
	}

	[Register ("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
	public class PackageManager : Java.Lang.Object
	{
		/// <summary>The installed app's manifest: AndroidManifest.xml beside the program, where 005's build copies it.</summary>
		internal static XElement Manifest => XDocument.Load (Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml")).Root;

		/// <summary>The app is the one package installed: its info is its manifest's.</summary>
		public virtual PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags) =>
			new PackageInfo { VersionName = (string) Manifest.Attribute (XName.Get ("versionName", "http://schemas.android.com/apk/res/android")) };
	}

	[Register ("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; set; }
	}
}

namespace Android.Content.Res
{
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public class Resources : Java.Lang.Object
	{
		public Resources () { }

		/// <summary>The app's string resources by id; the head's resource table fills it.</summary>
		public static IDictionary<int, string> Strings { get; } = new Dictionary<int, string> ();

		public virtual Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics ();

		public virtual string GetString (int id)
		{
			lock (Strings)
				return Strings.TryGetValue (id, out var text) ? text : throw new NotFoundException ($"String resource ID #0x{id:x}");
		}

		/// <summary>
		/// Every id gives a drawable around a null bitmap here. Android throws NotFoundException
		/// for an id that does not exist.
		/// </summary>
		public virtual Drawable GetDrawable (int id) => new BitmapDrawable (this, Android.Graphics.BitmapFactory.DecodeResource (this, id));

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException (string message) : base (message) { }
		}
	}

	[Register ("android/content/res/AssetManager", DoNotGenerateAcw = true)]
	public sealed class AssetManager : Java.Lang.Object
	{
		/// <summary>The folder the app's assets are read from (Assets beside the program unless set).</summary>
		public static string Root { get; set; } = Path.Combine (AppContext.BaseDirectory, "Assets");

		public AssetFileDescriptor OpenFd (string fileName)
		{
			var path = Path.Combine (Root, fileName);
			if (!File.Exists (path))
				throw new Java.IO.FileNotFoundException (fileName);
			// The offset is always 0 and the length is the whole file's. On Android they locate
			// the asset within the package.
			return new AssetFileDescriptor (new Java.IO.FileDescriptor (path), 0, new FileInfo (path).Length);
		}
	}

	[Register ("android/content/res/AssetFileDescriptor", DoNotGenerateAcw = true)]
	public class AssetFileDescriptor : Java.Lang.Object
	{
		public AssetFileDescriptor (Java.IO.FileDescriptor fd, long startOffset, long length)
		{
			FileDescriptor = fd;
			StartOffset = startOffset;
			Length = length;
		}

		public virtual Java.IO.FileDescriptor FileDescriptor { get; }
		public virtual long StartOffset { get; }
		public virtual long Length { get; }

		/// <summary>
		/// This does nothing here. Android closes the underlying descriptor.
		/// </summary>
		public virtual void Close () { }
	}
}
