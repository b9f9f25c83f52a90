// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: the platform services Forms.Init sets (main-thread queue on the main Looper, timers, named sizes, device info, system styles, property store).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using AActivity = Android.App.Activity;
using AContext = Android.Content.Context;
using AHandler = Android.OS.Handler;
using ALooper = Android.OS.Looper;

namespace Xamarin.Forms.Platform.Android
{
	sealed class AndroidPlatformServices : IPlatformServices
	{
		/// <summary>A handler on the main looper of the process that runs now.</summary>
		static AHandler Main => new AHandler (ALooper.MainLooper);

		public bool IsInvokeRequired => !ALooper.MainLooper.IsCurrentThread;
		public string RuntimePlatform => Device.Android;
		/// <summary>
		/// Always Light in this stub, while Xamarin.Forms reads the night-mode bits of the current
		/// configuration and can answer Dark.
		/// </summary>
		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread (Action action) => Main.Post (action);

		/// <summary>The timer ticks on the looper it was started on: it ends with its process.</summary>
		public void StartTimer (TimeSpan interval, Func<bool> callback)
		{
			var delay = (long) interval.TotalMilliseconds;
			var handler = Main;
			void Tick () { if (callback ()) handler.PostDelayed (Tick, delay); }
			handler.PostDelayed (Tick, delay);
		}

		public Ticker CreateTicker () => new AndroidTicker ();
		public Assembly[] GetAssemblies () => AppDomain.CurrentDomain.GetAssemblies ();
		public string GetHash (string input) => GetMD5Hash (input);

		public string GetMD5Hash (string input)
		{
			using (var md5 = MD5.Create ()) {
				var hex = new StringBuilder ();
				foreach (var b in md5.ComputeHash (Encoding.UTF8.GetBytes (input)))
					hex.Append (b.ToString ("x2"));
				return hex.ToString ();
			}
		}

		/// <summary>Material type sizes in sp.</summary>
		public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size) {
			case NamedSize.Micro: return 10;
			case NamedSize.Small: return 14;
			case NamedSize.Medium: return 17;
			case NamedSize.Large: return 22;
			case NamedSize.Body: return 16;
			case NamedSize.Caption: return 12;
			case NamedSize.Header: return 96;
			case NamedSize.Subtitle: return 16;
			case NamedSize.Title: return 24;
			default: return typeof (Entry).IsAssignableFrom (targetElementType) || typeof (Editor).IsAssignableFrom (targetElementType) ? 18 : 14;
			}
		}

		/// <summary>
		/// Every name gives Color.Default in this stub, unlike Xamarin.Forms, which maps the named
		/// platform colours to Android colour resources.
		/// </summary>
		public Color GetNamedColor (string name) => Color.Default;

		public async Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken)
		{
			using (var client = new HttpClient ()) {
				var response = await client.GetAsync (uri, cancellationToken).ConfigureAwait (false);
				return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync ().ConfigureAwait (false) : null;
			}
		}

		public IIsolatedStorageFile GetUserStoreForApplication () => new AndroidIsolatedStorageFile (IsolatedStorageFile.GetUserStoreForApplication ());

		/// <summary>
		/// Does nothing in this stub, while Xamarin.Forms starts an activity that views the URI.
		/// </summary>
		public void OpenUriAction (Uri uri) { }

		public void QuitApplication () => (Forms.Context as AActivity)?.Finish ();

		/// <summary>No native measure: a text view takes its text's width at its font size, other views nothing.</summary>
		public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint)
		{
			var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? (view as Editor)?.Text;
			var fontSize = (view as IFontElement)?.FontSize ?? 14;
			var size = new Size (Math.Min ((text?.Length ?? 0) * fontSize * 0.6, widthConstraint), text == null ? 0 : Math.Min (fontSize * 1.4, heightConstraint));
			return new SizeRequest (size);
		}
	}

	/// <summary>Animation ticks every 16 ms on the main thread while animations run.</summary>
	sealed class AndroidTicker : Ticker
	{
		int _generation;
		bool _enabled;

		/// <summary>Ticks on the main looper of a new process if animations were running when the old one quit.</summary>
		internal void Restart ()
		{
			if (_enabled)
				EnableTimer ();
		}

		protected override void EnableTimer ()
		{
			_enabled = true;
			var generation = ++_generation;
			var handler = new AHandler (ALooper.MainLooper);
			void Tick ()
			{
				if (generation != _generation)
					return;
				SendSignals ();
				handler.PostDelayed (Tick, 16);
			}
			handler.PostDelayed (Tick, 16);
		}

		protected override void DisableTimer ()
		{
			_enabled = false;
			_generation++;
		}
	}

	sealed class AndroidDeviceInfo : DeviceInfo
	{
		readonly global::Android.Util.DisplayMetrics _metrics;

		public AndroidDeviceInfo (AContext context)
		{
			_metrics = context.Resources.DisplayMetrics;
			// Set once from the metrics when the object is made and never updated here, unlike
			// Xamarin.Forms, which changes it when the device's configuration changes.
			CurrentOrientation = _metrics.HeightPixels >= _metrics.WidthPixels ? DeviceOrientation.Portrait : DeviceOrientation.Landscape;
		}

		public override Size PixelScreenSize => new Size (_metrics.WidthPixels, _metrics.HeightPixels);
		public override Size ScaledScreenSize => new Size (_metrics.WidthPixels / _metrics.Density, _metrics.HeightPixels / _metrics.Density);
		public override double ScalingFactor => _metrics.Density;
	}

	/// <summary>The Device.Styles the platform supplies.</summary>
	sealed class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources ()
		{
			Style LabelStyle (double size) => new Style (typeof (Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
			return new ResourceDictionary {
				[Device.Styles.TitleStyleKey] = LabelStyle (24),
				[Device.Styles.SubtitleStyleKey] = LabelStyle (16),
				[Device.Styles.BodyStyleKey] = LabelStyle (16),
				[Device.Styles.CaptionStyleKey] = LabelStyle (12),
				[Device.Styles.ListItemTextStyleKey] = LabelStyle (16),
				[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle (14),
			};
		}
	}

	/// <summary>Keeps Application.Properties in the app's private files folder (Context.FilesDir), as the Android platform does. Synchronous: Application reads it with .Result.</summary>
	sealed class Deserializer : IDeserializer
	{
		const string PropertyStoreFile = "PropertyStore.forms";

		static DataContractSerializer Serializer () => new DataContractSerializer (typeof (Dictionary<string, object>));

		static string PropertyStorePath => Path.Combine (Forms.Context.FilesDir.AbsolutePath, PropertyStoreFile);

		public Task<IDictionary<string, object>> DeserializePropertiesAsync ()
		{
			if (!File.Exists (PropertyStorePath))
				return Task.FromResult<IDictionary<string, object>> (null);
			using (var stream = File.OpenRead (PropertyStorePath)) {
				try {
					return Task.FromResult ((IDictionary<string, object>) Serializer ().ReadObject (stream));
				} catch (SerializationException) {
					return Task.FromResult<IDictionary<string, object>> (null);
				}
			}
		}

		public Task SerializePropertiesAsync (IDictionary<string, object> properties)
		{
			var copy = new Dictionary<string, object> (properties);
			using (var stream = File.Create (PropertyStorePath))
				Serializer ().WriteObject (stream, copy);
			return Task.CompletedTask;
		}
	}

	sealed class AndroidIsolatedStorageFile : IIsolatedStorageFile
	{
		readonly IsolatedStorageFile _store;

		public AndroidIsolatedStorageFile (IsolatedStorageFile store) { _store = store; }

		public Task CreateDirectoryAsync (string path) { _store.CreateDirectory (path); return Task.CompletedTask; }
		public Task<bool> GetDirectoryExistsAsync (string path) => Task.FromResult (_store.DirectoryExists (path));
		public Task<bool> GetFileExistsAsync (string path) => Task.FromResult (_store.FileExists (path));
		public Task<DateTimeOffset> GetLastWriteTimeAsync (string path) => Task.FromResult (_store.GetLastWriteTime (path));
		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access) => Task.FromResult<Stream> (_store.OpenFile (path, mode, access));
		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream> (_store.OpenFile (path, mode, access, share));
	}
}
