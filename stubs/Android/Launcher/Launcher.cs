// The Android launcher stand-in written for this project: starts the MainLauncher activity and what it starts, drives the activity lifecycle, runs the main thread's queue and takes the commands of the screen and the finger.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;
using XApplication = Xamarin.Forms.Application;

namespace AndroidHost
{
	/// <summary>
	/// One run of the app on a stand-in device: the main thread (looping over the main Looper with a SynchronizationContext), the activity
	/// back stack and its lifecycle, the screen (<see cref="Describe"/>) and the touch (<see cref="Tap"/>, <see cref="Back"/>). Every public
	/// member may be called from any thread other than the main one; tests drive it this way.
	/// </summary>
	public sealed class Launcher
	{
		static readonly object _idleLock = new object ();
		static Thread _mainThread;
		static Launcher _current;
		static int _idleCount;

		readonly List<Record> _stack = new List<Record> ();
		readonly ManualResetEventSlim _ended = new ManualResetEventSlim ();
		string _shown;

		sealed class Record
		{
			public Activity Activity, Caller;
			public int RequestCode;
			public bool Resumed, Stopped;
		}

		static Launcher ()
		{
			// Android starts and finishes activities after the calling message, never inside it.
			Context.ActivityStartRequested += (context, intent, requestCode) => Main.Post (() => _current?.Launch (intent, context as Activity, requestCode));
			Activity.Finishing += activity => Main.Post (() => _current?.Finished (activity));
		}

		/// <summary>A handler on the main looper of the process that runs now.</summary>
		static Handler Main => new Handler (Looper.MainLooper);

		Launcher (TextWriter output) { Output = output; }

		/// <summary>Where the screen and the lifecycle are printed; null prints nothing.</summary>
		public TextWriter Output { get; }

		/// <summary>The exception that crashed the app, if one did.</summary>
		public Exception Error { get; private set; }

		public bool IsEnded => _ended.IsSet;

		public Activity CurrentActivity => Invoke (() => Top?.Activity);

		Record Top => _stack.LastOrDefault ();

		/// <summary>The activity marked <c>[Activity(MainLauncher = true)]</c> in the given assemblies.</summary>
		public static Type FindMainLauncher (IEnumerable<Assembly> assemblies)
		{
			foreach (var assembly in assemblies) {
				Type[] types;
				try { types = assembly.GetTypes (); } catch (ReflectionTypeLoadException e) { types = e.Types.Where (t => t != null).ToArray (); }
				var main = types.FirstOrDefault (t => typeof (Activity).IsAssignableFrom (t) && t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
				if (main != null)
					return main;
			}
			return null;
		}

		/// <summary>The loaded assemblies and those in <paramref name="directory"/> built against Mono.Android (the app and its libraries).</summary>
		public static IEnumerable<Assembly> LoadAppAssemblies (string directory)
		{
			var loaded = AppDomain.CurrentDomain.GetAssemblies ().ToList ();
			foreach (var path in Directory.GetFiles (directory, "*.dll")) {
				if (loaded.Any (a => !a.IsDynamic && string.Equals (a.Location, path, StringComparison.OrdinalIgnoreCase)))
					continue;
				try {
					var name = AssemblyName.GetAssemblyName (path);
					if (loaded.All (a => a.GetName ().Name != name.Name))
						loaded.Add (Assembly.LoadFrom (path));
				} catch (Exception e) when (e is BadImageFormatException || e is FileLoadException) { }
			}
			return loaded.Where (a => a.GetReferencedAssemblies ().Any (r => r.Name == "Mono.Android"));
		}

		/// <summary>Starts the app at <paramref name="activity"/> as the home screen's icon does, ending a previous run.</summary>
		public static Launcher Start (Type activity, TextWriter output = null)
		{
			EnsureMainThread ();
			// The process holds all the app's assemblies, so Forms.Init finds their exported renderers.
			LoadAppAssemblies (AppContext.BaseDirectory);
			var launcher = new Launcher (output);
			launcher.Invoke (() => {
				_current?.End ();
				NewProcess ();
				_current = launcher;
				(Application.Context as Application)?.OnCreate ();
				launcher.Launch (new Intent (Application.Context, activity) { Action = "android.intent.action.MAIN" }, null, -1);
			});
			return launcher;
		}

		static void EnsureMainThread ()
		{
			lock (_idleLock) {
				if (_mainThread != null)
					return;
				var ready = new ManualResetEventSlim ();
				_mainThread = new Thread (() => {
					NewProcess ();
					ready.Set ();
					RunMainLoop ();
				}) { IsBackground = true, Name = "main" };
				_mainThread.Start ();
				ready.Wait ();
			}
		}

		/// <summary>
		/// A process's main thread: a fresh main looper and context. The ones of an ended run quit, so its timers, delays and awaits
		/// die with it, as they do with its process.
		/// </summary>
		static void NewProcess ()
		{
			Looper.PrepareMainLooper ();
			SynchronizationContext.SetSynchronizationContext (new MainThreadSynchronizationContext ());
		}

		/// <summary>The UI thread: runs the due messages of the current main looper, and each time the queue falls idle shows the screen.</summary>
		static void RunMainLoop ()
		{
			var busy = false;
			while (true) {
				try {
					if (Looper.MainLooper.RunNext (busy ? 0 : Timeout.Infinite)) {
						busy = true;
						continue;
					}
				} catch (Exception e) {
					_current?.Crash (e);
					continue;
				}
				if (!busy)
					continue; // the looper quit for a new process's
				busy = false;
				_current?.OnIdle ();
				lock (_idleLock) {
					_idleCount++;
					Monitor.PulseAll (_idleLock);
				}
			}
		}

		void OnIdle ()
		{
			if (Output == null || IsEnded)
				return;
			string screen;
			try {
				screen = Screen.Describe (Top?.Activity);
			} catch (Exception e) {
				screen = "!! the screen can't be read: " + e.Message;
			}
			if (screen != _shown)
				Output.WriteLine (_shown = screen);
		}

		void Print (string line) => Output?.WriteLine (line);

		void Crash (Exception e)
		{
			Error = e;
			Print ("!! crash: " + e);
			_ended.Set ();
			NewProcess ();
		}

		void Step (Record record, string name, Action<Activity> step)
		{
			Print ($"-- {record.Activity.GetType ().Name}.{name}");
			step (record.Activity);
		}

		void Resume (Record record)
		{
			record.Resumed = true;
			ActivityManager.ProcessImportance = Importance.Foreground;
			Step (record, "OnResume", a => a.PerformResume ());
		}

		void Pause (Record record)
		{
			record.Resumed = false;
			Step (record, "OnPause", a => a.PerformPause ());
		}

		void Stop (Record record)
		{
			record.Stopped = true;
			if (!_stack.Any (r => r.Resumed))
				ActivityManager.ProcessImportance = Importance.Background;
			Step (record, "OnStop", a => a.PerformStop ());
		}

		void Destroy (Record record)
		{
			_stack.Remove (record);
			Step (record, "OnDestroy", a => a.PerformDestroy ());
		}

		/// <summary>Starts an activity over the current one: the current one pauses, the new one is created, started and resumed, then the old one stops (and goes if NoHistory).</summary>
		void Launch (Intent intent, Activity caller, int requestCode)
		{
			if (IsEnded || intent?.ComponentType == null || !typeof (Activity).IsAssignableFrom (intent.ComponentType))
				return;
			// An activity of an ended run (a process gone) starts nothing in this one.
			if (caller != null && _stack.All (r => r.Activity != caller))
				return;
			var previous = Top;
			if (previous?.Resumed == true)
				Pause (previous);
			var activity = (Activity) Activator.CreateInstance (intent.ComponentType, true);
			activity.Intent = intent;
			var record = new Record { Activity = activity, Caller = caller, RequestCode = requestCode };
			_stack.Add (record);
			Step (record, "OnCreate", a => a.PerformCreate (null));
			Step (record, "OnStart", a => a.PerformStart ());
			Resume (record);
			if (previous == null)
				return;
			Stop (previous);
			if (previous.Activity.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
				Destroy (previous);
		}

		/// <summary>A finished activity leaves the stack; the one below comes back (with a cancelled result if it asked for one). The last one ends the run.</summary>
		void Finished (Activity activity)
		{
			var record = _stack.FirstOrDefault (r => r.Activity == activity);
			if (IsEnded || record == null)
				return;
			if (record.Resumed)
				Pause (record);
			var below = record == Top && _stack.Count > 1 ? _stack [_stack.Count - 2] : null;
			if (below != null) {
				if (below.Stopped) {
					below.Stopped = false;
					Step (below, "OnStart", a => a.PerformStart ());
				}
				if (record.RequestCode >= 0 && record.Caller == below.Activity)
					Step (below, "OnActivityResult", a => a.PerformActivityResult (record.RequestCode, Result.Canceled, null));
				Resume (below);
			}
			if (!record.Stopped)
				Stop (record);
			Destroy (record);
			if (_stack.Count == 0)
				End ();
		}

		/// <summary>The process goes: the current activity pauses, every activity stops and is destroyed.</summary>
		void End ()
		{
			if (IsEnded)
				return;
			for (var i = _stack.Count - 1; i >= 0; i--) {
				var record = _stack [i];
				if (record.Resumed)
					Pause (record);
				if (!record.Stopped)
					Stop (record);
				Destroy (record);
			}
			ActivityManager.ProcessImportance = Importance.Background;
			Print ("== end");
			_ended.Set ();
			NewProcess ();
		}

		/// <summary>Runs <paramref name="func"/> on the main thread and returns its result; an exception in it is thrown here.</summary>
		public T Invoke<T> (Func<T> func)
		{
			if (Looper.MainLooper.IsCurrentThread)
				return func ();
			T result = default;
			ExceptionDispatchInfo error = null;
			var started = 0;
			using (var done = new ManualResetEventSlim ()) {
				void Run ()
				{
					if (Interlocked.Exchange (ref started, 1) == 1)
						return;
					try { result = func (); }
					catch (TargetInvocationException e) when (e.InnerException != null) { error = ExceptionDispatchInfo.Capture (e.InnerException); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture (e); }
					finally { done.Set (); }
				}
				// Left in the queue of a run that ended meanwhile, it goes to the next process's.
				for (var looper = Looper.MainLooper; !done.IsSet; looper = Looper.MainLooper) {
					new Handler (looper).Post (Run);
					while (!done.Wait (100) && looper == Looper.MainLooper) { }
				}
			}
			error?.Throw ();
			return result;
		}

		public void Invoke (Action action) => Invoke (() => { action (); return 0; });

		/// <summary>Waits until the main queue has nothing due (delayed messages may still wait); false on timeout.</summary>
		public bool WaitIdle (int timeoutMs = 10000)
		{
			var deadline = Environment.TickCount64 + timeoutMs;
			lock (_idleLock) {
				var seen = _idleCount;
				Main.Post (() => { });
				while (_idleCount == seen) {
					var left = deadline - Environment.TickCount64;
					if (left <= 0 || !Monitor.Wait (_idleLock, (int) left))
						return false;
				}
				return true;
			}
		}

		/// <summary>Lets the app run for <paramref name="ms"/> (timers, delays, server replies), then waits for the queue to fall idle.</summary>
		public bool RunFor (int ms)
		{
			Thread.Sleep (ms);
			return WaitIdle ();
		}

		/// <summary>Runs until the screen's description satisfies <paramref name="shown"/>; false on timeout or end.</summary>
		public bool WaitUntil (Func<string, bool> shown, int timeoutMs = 30000)
		{
			var deadline = Environment.TickCount64 + timeoutMs;
			while (!IsEnded) {
				WaitIdle ();
				if (shown (Describe ()))
					return true;
				if (Environment.TickCount64 > deadline)
					return false;
				Thread.Sleep (50);
			}
			return false;
		}

		/// <summary>What the screen shows: the activity or the Forms page (and modal), then its labels, buttons, rows, fields, fragments and popups, then an open alert or action sheet.</summary>
		public string Describe () => Invoke (() => Screen.Describe (Top?.Activity));

		/// <summary>Taps the shown button (or list or table row, or app view drawn by its renderer) whose text, x:Name or image is <paramref name="query"/> (add " #2" for the second match).</summary>
		public bool Tap (string query) => Invoke (() => {
			var item = Screen.Find (Top?.Activity, query, s => s.Tap != null);
			if (item == null || item.Disabled) {
				Print ($"!! no {(item == null ? "" : "enabled ")}button \"{query}\"");
				return false;
			}
			item.Tap ();
			return true;
		});

		/// <summary>Types <paramref name="text"/> into the shown text field named (x:Name, placeholder or text) <paramref name="field"/>.</summary>
		public bool TypeText (string field, string text) => Invoke (() => {
			var item = Screen.Find (Top?.Activity, field, s => s.Kind == "entry");
			if (item == null || item.Disabled) {
				Print ($"!! no text field \"{field}\"");
				return false;
			}
			((Xamarin.Forms.InputView) item.Element).Text = text;
			return true;
		});

		/// <summary>The Android back button: an open dialog is cancelled, else the Forms page (top modal first) may take it, otherwise the activity finishes.</summary>
		public void Back () => Invoke (() => {
			var top = Top?.Activity;
			if ((top as FormsAppCompatActivity)?.Dialog is PopupDialog dialog) {
				dialog.Dismiss ();
				return;
			}
			var page = top is FormsAppCompatActivity ? XApplication.Current?.MainPage : null;
			if (page != null && (page.Navigation.ModalStack.LastOrDefault () ?? page).SendBackButtonPressed ())
				return;
			top?.Finish ();
		});

		/// <summary>The home button: the shown activity pauses and stops, and the app stays in the background.</summary>
		public void Home () => Invoke (() => {
			var top = Top;
			if (top == null || top.Stopped)
				return;
			if (top.Resumed)
				Pause (top);
			Stop (top);
		});

		/// <summary>Back to the app from the recent apps: the activity left by <see cref="Home"/> starts and resumes again.</summary>
		public void Return () => Invoke (() => {
			var top = Top;
			if (top == null || !top.Stopped)
				return;
			top.Stopped = false;
			Step (top, "OnStart", a => a.PerformStart ());
			Resume (top);
		});

		/// <summary>Ends the run as when the process goes away: pause, stop and destroy.</summary>
		public void Stop () => Invoke (End);

		public bool WaitEnded (int timeoutMs = Timeout.Infinite) => _ended.Wait (timeoutMs);

		/// <summary>One line of input: "tap X" (or just X), "back", "home", "return", "type FIELD=TEXT", "wait MS", "wait TEXT" (until shown), "quit". False once the run ended.</summary>
		public bool Command (string line)
		{
			line = line.Trim ();
			if (line.Length == 0 || IsEnded)
				return !IsEnded;
			var space = line.IndexOf (' ');
			var verb = (space < 0 ? line : line.Substring (0, space)).ToLowerInvariant ();
			var rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
			Invoke (() => Print ("> " + line));
			try {
				Run (verb, rest, line);
			} catch (Exception e) {
				Invoke (() => Crash (e));
			}
			WaitIdle ();
			return !IsEnded;
		}

		void Run (string verb, string rest, string line)
		{
			switch (verb) {
			case "quit":
				Stop ();
				break;
			case "back":
				Back ();
				break;
			case "home":
				Home ();
				break;
			case "return":
				Return ();
				break;
			case "wait":
				if (int.TryParse (rest, out var ms))
					RunFor (ms);
				else if (!WaitUntil (s => s.IndexOf (rest, StringComparison.OrdinalIgnoreCase) >= 0))
					Invoke (() => Print ($"!! \"{rest}\" not shown"));
				break;
			case "type":
				var equals = rest.IndexOf ('=');
				if (equals > 0)
					TypeText (rest.Substring (0, equals).Trim (), rest.Substring (equals + 1));
				break;
			case "tap":
				Tap (rest);
				break;
			default:
				Tap (line);
				break;
			}
		}
	}
}
