// Stand-in for Mono.Android (the Android host), written for this project: Android.OS.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _values;

		public Bundle () { _values = new Dictionary<string, object> (); }
		public Bundle (Bundle other) { _values = new Dictionary<string, object> (other._values); }

		public void PutString (string key, string value) => _values [key] = value;
		public string GetString (string key) => _values.TryGetValue (key, out var value) ? value as string : null;
	}

	public interface IParcelable : IJavaObject
	{
	}

	public interface IParcelableCreator : IJavaObject
	{
	}

	[Register ("android/os/Parcel", DoNotGenerateAcw = true)]
	public sealed class Parcel : Java.Lang.Object
	{
		Parcel (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public enum BuildVersionCodes
	{
		Lollipop = 21,
		M = 23,
		O = 26,
		P = 28,
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>The API level the stand-in reports (Android 9).</summary>
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
		}
	}

	/// <summary>A thread's message queue; the main looper is the UI thread's, run by the launcher through <see cref="Loop"/>.</summary>
	public sealed class Looper
	{
		static volatile Looper _main = new Looper ();
		[ThreadStatic] static Looper _current;

		readonly List<(long due, Action action)> _queue = new List<(long, Action)> ();
		bool _quit;

		public static Looper MainLooper => _main;
		public static Looper MyLooper () => _current;

		public Thread Thread { get; private set; }
		public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

		/// <summary>Makes the calling thread the main one. Once the main looper runs, a new one is a new process's: the old one quits with what it holds.</summary>
		public static void PrepareMainLooper ()
		{
			if (_main.Thread != null) {
				_main.Quit ();
				_main = new Looper ();
			}
			_main.Thread = System.Threading.Thread.CurrentThread;
			_current = _main;
		}

		/// <summary>Runs the current thread's queue until <see cref="Quit"/>.</summary>
		public static void Loop ()
		{
			var looper = _current ?? throw new InvalidOperationException ("No Looper; Looper.PrepareMainLooper() wasn't called on this thread.");
			while (looper.RunNext (Timeout.Infinite)) { }
		}

		/// <summary>Runs the next due message, waiting at most <paramref name="timeoutMs"/>; false once quit or timed out.</summary>
		public bool RunNext (int timeoutMs)
		{
			var deadline = timeoutMs < 0 ? long.MaxValue : Now () + timeoutMs;
			Action action = null;
			lock (_queue) {
				while (action == null) {
					if (_quit)
						return false;
					var now = Now ();
					var wait = deadline - now;
					if (_queue.Count > 0 && _queue [0].due <= now) {
						action = _queue [0].action;
						_queue.RemoveAt (0);
					} else if (wait <= 0) {
						return false;
					} else {
						if (_queue.Count > 0)
							wait = Math.Min (wait, _queue [0].due - now);
						Monitor.Wait (_queue, (int) Math.Min (wait, int.MaxValue));
					}
				}
			}
			action ();
			return true;
		}

		/// <summary>Stops the loop and drops the messages, due or not; later posts are refused.</summary>
		public void Quit ()
		{
			lock (_queue) {
				_quit = true;
				_queue.Clear ();
				Monitor.PulseAll (_queue);
			}
		}

		internal bool Enqueue (Action action, long delayMillis)
		{
			lock (_queue) {
				if (_quit)
					return false;
				var due = Now () + Math.Max (0, delayMillis);
				var i = _queue.FindIndex (m => m.due > due);
				_queue.Insert (i < 0 ? _queue.Count : i, (due, action));
				Monitor.PulseAll (_queue);
				return true;
			}
		}

		static long Now () => Environment.TickCount;
	}

	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public class Handler : Java.Lang.Object
	{
		public Handler () : this (Looper.MyLooper () ?? Looper.MainLooper) { }
		public Handler (Looper looper) { Looper = looper; }

		public Looper Looper { get; }

		/// <summary>False if the looper has quit: the action is dropped.</summary>
		public bool Post (Action action) => Looper.Enqueue (action, 0);

		public bool PostDelayed (Action action, long delayMillis) => Looper.Enqueue (action, delayMillis);
	}
}
