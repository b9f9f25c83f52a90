// Stand-in for Mono.Android (the Android host), written for this project: Android.App.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}

	/// <summary>An activity: the lifecycle callbacks do nothing here; the launcher drives them through the Perform* methods.</summary>
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public class Activity : ContextThemeWrapper
	{
		/// <summary>Raised when an activity finishes; the launcher subscribes to it.</summary>
		public static event Action<Activity> Finishing;

		Window _window;

		public Activity () { }
		protected Activity (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual Intent Intent { get; set; }
		public Application Application => (Application) Application.Context;
		public virtual Window Window => _window ?? (_window = new Window (this));

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

		public void PerformCreate (Bundle savedInstanceState) => OnCreate (savedInstanceState);
		public void PerformStart () => OnStart ();
		public void PerformResume () => OnResume ();
		public void PerformPause () => OnPause ();
		public void PerformStop () => OnStop ();
		public void PerformDestroy () => OnDestroy ();
		public void PerformActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);

		public virtual bool DispatchTouchEvent (MotionEvent ev) => Window.DecorView.DispatchTouchEvent (ev);

		public virtual void SetContentView (int layoutResID) => SetContentView (LayoutInflater.From (this).Inflate (layoutResID, null, false));

		public virtual void SetContentView (View view)
		{
			var decor = (ViewGroup) Window.DecorView;
			decor.RemoveAllViews ();
			decor.AddView (view);
		}

		public virtual void SetTaskDescription (ActivityManager.TaskDescription taskDescription) { }

		public virtual void StartActivityForResult (Intent intent, int requestCode) => RequestActivityStart (intent, requestCode);

		public void RunOnUiThread (Action action)
		{
			if (Looper.MainLooper.IsCurrentThread)
				action ();
			else
				new Handler (Looper.MainLooper).Post (action);
		}

		/// <summary>
		/// This only raises Finishing. On Android the system then runs onPause, onStop and
		/// onDestroy, but nothing here calls the Perform* methods.
		/// </summary>
		public virtual void Finish ()
		{
			Finishing?.Invoke (this);
		}
	}

	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public class Application : ContextWrapper
	{
		static Context _context;

		public Application () { }
		protected Application (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		/// <summary>The process's application context, made on first use unless the launcher sets it.</summary>
		public static Context Context {
			get => _context ?? (_context = new Application ());
			set => _context = value;
		}

		public virtual void OnCreate () { }
	}

	[Register ("android/app/Service", DoNotGenerateAcw = true)]
	public abstract class Service : ContextWrapper
	{
		protected Service () { }
		protected Service (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/app/IntentService", DoNotGenerateAcw = true)]
	public abstract class IntentService : Service
	{
		protected IntentService () { }
		/// <summary>
		/// The name is ignored here. Android uses it to name the worker thread.
		/// </summary>
		protected IntentService (string name) { }
		protected IntentService (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		protected abstract void OnHandleIntent (Intent intent);

		/// <summary>Handles one intent as the service's worker thread would.</summary>
		public void PerformHandleIntent (Intent intent) => OnHandleIntent (intent);
	}

	[Register ("android/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object
	{
		public Fragment () { }
		protected Fragment (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public class Dialog : Java.Lang.Object
	{
		public Dialog (Context context) { Context = context; }
		protected Dialog (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public Context Context { get; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public bool FinishOnTaskLaunch { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceAttribute : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string[] actions) { Actions = actions; }

		public string[] Actions { get; }
		public string[] Categories { get; set; }
	}

	public enum Importance
	{
		Foreground = 100,
		Visible = 200,
		Background = 400,
	}

	[Register ("android/app/ActivityManager", DoNotGenerateAcw = true)]
	public class ActivityManager : Java.Lang.Object
	{
		/// <summary>Whether the app is in front; the launcher sets it as activities resume and stop.</summary>
		public static Importance ProcessImportance { get; set; } = Importance.Foreground;

		/// <summary>
		/// This is always 256, where Android reports a value that depends on the device.
		/// </summary>
		public virtual int MemoryClass => 256;

		public static void GetMyMemoryState (RunningAppProcessInfo outState) => outState.Importance = ProcessImportance;

		public class RunningAppProcessInfo : Java.Lang.Object
		{
			public Importance Importance { get; set; }
		}

		public class TaskDescription : Java.Lang.Object
		{
			public TaskDescription (string label, Android.Graphics.Bitmap icon, int colorPrimary) { }
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0,
		Rtc = 1,
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 0x8000000,
	}

	/// <summary>An intent to be sent later, on behalf of the app: an activity start or a broadcast.</summary>
	[Register ("android/app/PendingIntent", DoNotGenerateAcw = true)]
	public sealed class PendingIntent : Java.Lang.Object
	{
		PendingIntent (Context context, int requestCode, Intent intent, bool broadcast)
		{
			Context = context;
			RequestCode = requestCode;
			Intent = intent;
			IsBroadcast = broadcast;
		}

		public Context Context { get; }
		public int RequestCode { get; }
		public Intent Intent { get; }
		public bool IsBroadcast { get; }

		/// <summary>
		/// The flags are ignored and each call makes a new PendingIntent, where Android hands back
		/// the existing matching one.
		/// </summary>
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, requestCode, intent, false);
		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, requestCode, intent, true);

		/// <summary>Pending intents for the same request code and target class are the same one, as on Android.</summary>
		public override bool Equals (object obj) => obj is PendingIntent other && other.RequestCode == RequestCode && other.IsBroadcast == IsBroadcast && other.Intent?.ComponentType == Intent?.ComponentType;
		/// <summary>
		/// Equals ignores the intent's action, which Android's matching also compares.
		/// </summary>
		public override int GetHashCode () => RequestCode;
	}

	/// <summary>Keeps the set alarms; the launcher fires the due ones.</summary>
	[Register ("android/app/AlarmManager", DoNotGenerateAcw = true)]
	public class AlarmManager : Java.Lang.Object
	{
		readonly Dictionary<PendingIntent, long> _alarms = new Dictionary<PendingIntent, long> ();

		public IDictionary<PendingIntent, long> Alarms {
			get { lock (_alarms) return new Dictionary<PendingIntent, long> (_alarms); }
		}

		public virtual void Set (AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			lock (_alarms)
				_alarms [operation] = triggerAtMillis;
		}

		/// <summary>
		/// This is the same as Set here. On Android, Set may be deferred or batched, while this
		/// call fires at the given time even when the device is idle.
		/// </summary>
		public virtual void SetExactAndAllowWhileIdle (AlarmType type, long triggerAtMillis, PendingIntent operation) => Set (type, triggerAtMillis, operation);

		public virtual void Cancel (PendingIntent operation)
		{
			lock (_alarms)
				_alarms.Remove (operation);
		}
	}

	[Flags]
	public enum NotificationDefaults
	{
		All = -1,
	}

	[Register ("android/app/Notification", DoNotGenerateAcw = true)]
	public class Notification : Java.Lang.Object
	{
		public Notification () { }
		protected Notification (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public string Title { get; set; }
		public string Text { get; set; }
		public PendingIntent ContentIntent { get; set; }
	}

	/// <summary>Keeps the notifications shown, by id.</summary>
	[Register ("android/app/NotificationManager", DoNotGenerateAcw = true)]
	public class NotificationManager : Java.Lang.Object
	{
		readonly Dictionary<int, Notification> _shown = new Dictionary<int, Notification> ();

		public static event Action<int, Notification> Notified;

		public IDictionary<int, Notification> Shown {
			get { lock (_shown) return new Dictionary<int, Notification> (_shown); }
		}

		public virtual void Notify (int id, Notification notification)
		{
			lock (_shown)
				_shown [id] = notification;
			Notified?.Invoke (id, notification);
		}
	}
}

namespace Android.Support.V4.App
{
	// The support-library fragment that 001 binds to; it lives here because 001 references only this assembly.
	[Register ("android/support/v4/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object
	{
		public Fragment () { }
		protected Fragment (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
