/*
 * Lets managed code call a Java object that implements the interstitial listener, and lets Java
 * calls reach managed listeners. Calls from .NET go through the public On* methods, which look up
 * a JNI method ID on the object's own class and call it with CallVoidMethod. Calls from Java enter
 * through the static n_* methods. These resolve the managed listener for the Java handle without
 * taking ownership of it, then forward the call. The per-instance class_ref global reference links
 * both paths: the constructor creates it, every method-ID lookup uses it, and Dispose releases it.
 */
using System;
using Android.Runtime;

using BraneVel.MediationSDK.Logger;

namespace BraneVel.MediationSDK.SDK
{
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/sdk/InterstitialListener", DoNotGenerateAcw=true)]
	internal class IInterstitialListenerInvoker : global::Java.Lang.Object, IInterstitialListener {
		/// <summary>
		/// Resolved once when the type is initialized and shared by all instances; Validate checks
		/// each incoming handle against it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/lorvodor/mediationsdk/sdk/InterstitialListener");

		IntPtr class_ref;

		/// <summary>
		/// Maps a raw JNI handle to its managed IInterstitialListener; transfer decides whether the
		/// reference is taken over or left with the caller.
		/// </summary>
		public static IInterstitialListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IInterstitialListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, before any wrapper state exists. A handle whose
		/// object does not implement the Java interface is rejected with an InvalidCastException
		/// that names the object's actual class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorvodor.mediationsdk.sdk.InterstitialListener"));
			return handle;
		}

		/// <summary>
		/// Frees the global class reference before the base disposal and sets it to zero, so a
		/// repeated Dispose finds nothing to delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IInterstitialListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference that lives as long as this wrapper, and
			// the local one is deleted at once so it does not take up a slot in the local
			// reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Exposes the concrete class of the wrapped Java object, the same reference the method-ID
		/// lookups below use.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IInterstitialListenerInvoker); }
		}

		static Delegate cb_onInterstitialAdClicked;
#pragma warning disable 0169
		/// <summary>
		/// Builds the JNI-callable delegate for n_OnInterstitialAdClicked on the first request and
		/// returns the cached one afterwards. Each other Get*Handler method follows the same
		/// pattern with its own static field.
		/// </summary>
		static Delegate GetOnInterstitialAdClickedHandler ()
		{
			if (cb_onInterstitialAdClicked == null)
				cb_onInterstitialAdClicked = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdClicked);
			return cb_onInterstitialAdClicked;
		}

		/// <summary>
		/// Entry point when Java calls onInterstitialAdClicked. native__this is resolved to its
		/// managed listener with DoNotTransfer, because the reference still belongs to the JNI
		/// caller, and the call is forwarded.
		/// </summary>
		static void n_OnInterstitialAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnInterstitialAdClicked ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdClicked;
		/// <summary>
		/// The method ID is looked up on the first call and cached in the field, so later calls
		/// skip GetMethodID; zero marks it as not yet resolved.
		/// </summary>
		public void OnInterstitialAdClicked ()
		{
			if (id_onInterstitialAdClicked == IntPtr.Zero)
				id_onInterstitialAdClicked = JNIEnv.GetMethodID (class_ref, "onInterstitialAdClicked", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdClicked);
		}

		static Delegate cb_onInterstitialAdClosed;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdClosedHandler ()
		{
			if (cb_onInterstitialAdClosed == null)
				cb_onInterstitialAdClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdClosed);
			return cb_onInterstitialAdClosed;
		}

		static void n_OnInterstitialAdClosed (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnInterstitialAdClosed ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdClosed;
		public void OnInterstitialAdClosed ()
		{
			if (id_onInterstitialAdClosed == IntPtr.Zero)
				id_onInterstitialAdClosed = JNIEnv.GetMethodID (class_ref, "onInterstitialAdClosed", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdClosed);
		}

		static Delegate cb_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler ()
		{
			if (cb_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == null)
				cb_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_);
			return cb_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		}

		/// <summary>
		/// Both the listener and the error arrive as raw JNI references owned by the caller. Each
		/// is mapped to its managed wrapper without taking ownership before the call is forwarded.
		/// </summary>
		static void n_OnInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_loadFailReason)
		{
			global::BraneVel.MediationSDK.SDK.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero handle gives a null LorvoDorError, which is passed on as null.
			global::BraneVel.MediationSDK.Logger.LorvoDorError loadFailReason = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorError> (native_loadFailReason, JniHandleOwnership.DoNotTransfer);
			__this.OnInterstitialAdLoadFailed (loadFailReason);
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		/// <summary>
		/// The descriptor names the single LorvoDorError parameter and a void result; it must match
		/// the Java method exactly or the lookup fails.
		/// </summary>
		public unsafe void OnInterstitialAdLoadFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError loadFailReason)
		{
			if (id_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == IntPtr.Zero)
				id_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNIEnv.GetMethodID (class_ref, "onInterstitialAdLoadFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V");
			// A one-element argument array on the stack, released when the method returns; the
			// JValue carries the Java reference of loadFailReason.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (loadFailReason);
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_, __args);
		}

		static Delegate cb_onInterstitialAdOpened;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdOpenedHandler ()
		{
			if (cb_onInterstitialAdOpened == null)
				cb_onInterstitialAdOpened = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdOpened);
			return cb_onInterstitialAdOpened;
		}

		static void n_OnInterstitialAdOpened (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnInterstitialAdOpened ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdOpened;
		public void OnInterstitialAdOpened ()
		{
			if (id_onInterstitialAdOpened == IntPtr.Zero)
				id_onInterstitialAdOpened = JNIEnv.GetMethodID (class_ref, "onInterstitialAdOpened", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdOpened);
		}

		static Delegate cb_onInterstitialAdReady;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdReadyHandler ()
		{
			if (cb_onInterstitialAdReady == null)
				cb_onInterstitialAdReady = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdReady);
			return cb_onInterstitialAdReady;
		}

		static void n_OnInterstitialAdReady (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnInterstitialAdReady ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdReady;
		public void OnInterstitialAdReady ()
		{
			if (id_onInterstitialAdReady == IntPtr.Zero)
				id_onInterstitialAdReady = JNIEnv.GetMethodID (class_ref, "onInterstitialAdReady", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdReady);
		}

		static Delegate cb_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler ()
		{
			if (cb_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == null)
				cb_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_);
			return cb_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		}

		/// <summary>
		/// Same conversion as the load-failed callback, applied to the show-failure error.
		/// </summary>
		static void n_OnInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adShowFailReason)
		{
			global::BraneVel.MediationSDK.SDK.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::BraneVel.MediationSDK.Logger.LorvoDorError adShowFailReason = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorError> (native_adShowFailReason, JniHandleOwnership.DoNotTransfer);
			__this.OnInterstitialAdShowFailed (adShowFailReason);
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		/// <summary>
		/// Marked unsafe because the argument array is a stackalloc pointer passed straight to
		/// CallVoidMethod.
		/// </summary>
		public unsafe void OnInterstitialAdShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError adShowFailReason)
		{
			if (id_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == IntPtr.Zero)
				id_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNIEnv.GetMethodID (class_ref, "onInterstitialAdShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (adShowFailReason);
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_, __args);
		}

		static Delegate cb_onInterstitialAdShowSucceeded;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdShowSucceededHandler ()
		{
			if (cb_onInterstitialAdShowSucceeded == null)
				cb_onInterstitialAdShowSucceeded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdShowSucceeded);
			return cb_onInterstitialAdShowSucceeded;
		}

		static void n_OnInterstitialAdShowSucceeded (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnInterstitialAdShowSucceeded ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdShowSucceeded;
		public void OnInterstitialAdShowSucceeded ()
		{
			if (id_onInterstitialAdShowSucceeded == IntPtr.Zero)
				id_onInterstitialAdShowSucceeded = JNIEnv.GetMethodID (class_ref, "onInterstitialAdShowSucceeded", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInterstitialAdShowSucceeded);
		}
	}
}
