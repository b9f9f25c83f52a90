/*
 * Wraps a Java log listener so that each Java onLog call raises the managed Handler with a
 * LogEventArgs and the sender given at construction. The constructor creates the Java peer object
 * through JNIEnv and then stores the sender.
 */
using Android.Runtime;
using System;

namespace BraneVel.MediationSDK.Logger
{
	/// <summary>
	/// Java peer that forwards onLog to Handler, with the stored sender.
	/// </summary>
	[Register ("mono/com/lorvodor/mediationsdk/logger/LogListenerImplementor")]
	internal sealed class ILogListenerImplementor : global::Java.Lang.Object, global::BraneVel.MediationSDK.Logger.ILogListener {
		private object sender;
		public EventHandler<LogEventArgs> Handler;
		/// <summary>
		/// True when no handler is attached, so the listener has nothing to forward.
		/// </summary>
		internal static bool __IsEmpty (ILogListenerImplementor value)
		{
			return value.Handler  == null;
		}
		public ILogListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lorvodor/mediationsdk/logger/LogListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java instance begun in the base constructor call, using the same "()V"
			// signature.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnLog (global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag p0, string p1, int p2)
		{
			// Reading Handler once into a local keeps the null check and the call on the same
			// delegate, even if Handler is reassigned in between.
			EventHandler<LogEventArgs> __h = Handler;
			if (__h != null)
				__h (sender, new LogEventArgs (p0, p1, p2));
		}
	}
}
