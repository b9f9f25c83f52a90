// The Android launcher stand-in written for this project: the UI thread's SynchronizationContext, so awaits on the main thread continue there.
using System.Threading;
using Android.OS;

namespace AndroidHost
{
	/// <summary>Posts continuations to the main Looper, as Xamarin.Android's UI thread context does. One per process: once its looper quit, what is posted to it is dropped.</summary>
	sealed class MainThreadSynchronizationContext : SynchronizationContext
	{
		readonly Handler _handler = new Handler (Looper.MainLooper);

		public override void Post (SendOrPostCallback d, object state) => _handler.Post (() => d (state));

		public override void Send (SendOrPostCallback d, object state)
		{
			if (Looper.MainLooper.IsCurrentThread) {
				d (state);
				return;
			}
			using (var done = new ManualResetEventSlim ()) {
				if (_handler.Post (() => { try { d (state); } finally { done.Set (); } }))
					done.Wait ();
			}
		}

		public override SynchronizationContext CreateCopy () => this;
	}
}
