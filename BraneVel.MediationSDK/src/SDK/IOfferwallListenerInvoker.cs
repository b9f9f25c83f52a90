/*
 * Wraps a Java object that implements the offerwall listener, so managed code can call its
 * callbacks, and routes Java calls back into managed listeners. Outgoing calls resolve a method ID
 * lazily on the object's own class and invoke it through JNI. Incoming calls arrive at the static
 * n_* methods, which look up the managed listener for the handle and forward the arguments. Every
 * lookup needs the class reference, a global reference created in the constructor and released in
 * Dispose. Only onOfferwallAdCredited returns a value, and that boolean is passed back in both
 * directions.
 */
using System;
using Android.Runtime;

using BraneVel.MediationSDK.Logger;

namespace BraneVel.MediationSDK.SDK
{
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/sdk/OfferwallListener", DoNotGenerateAcw=true)]
	internal class IOfferwallListenerInvoker : global::Java.Lang.Object, IOfferwallListener {
		/// <summary>
		/// Resolved once at type initialization and used only by Validate to check incoming
		/// handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/lorvodor/mediationsdk/sdk/OfferwallListener");

		IntPtr class_ref;

		/// <summary>
		/// Maps a raw handle to its managed IOfferwallListener; transfer decides whether the JNI
		/// reference is taken over.
		/// </summary>
		public static IOfferwallListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOfferwallListener> (handle, transfer);
		}

		/// <summary>
		/// Called inside the base-constructor argument, so a handle to an object of another class
		/// fails with an InvalidCastException before the wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorvodor.mediationsdk.sdk.OfferwallListener"));
			return handle;
		}

		/// <summary>
		/// Releases the global class reference once and zeroes it, so a second call does not delete
		/// it again; the base disposal runs last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOfferwallListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference becomes a global one that outlives the current JNI frame,
			// and the local one is deleted right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// The concrete class of the wrapped object, as held in class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IOfferwallListenerInvoker); }
		}

		static Delegate cb_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
#pragma warning disable 0169
		static Delegate GetOnGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler ()
		{
			if (cb_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == null)
				cb_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_);
			return cb_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		}

		/// <summary>
		/// Maps both JNI references to managed wrappers without owning them, then forwards the
		/// error to the listener.
		/// </summary>
		static void n_OnGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BraneVel.MediationSDK.SDK.IOfferwallListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::BraneVel.MediationSDK.Logger.LorvoDorError p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnGetOfferwallCreditsFailed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		public unsafe void OnGetOfferwallCreditsFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			if (id_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == IntPtr.Zero)
				id_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNIEnv.GetMethodID (class_ref, "onGetOfferwallCreditsFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V");
			// One slot for the single object argument of
			// "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V".
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_, __args);
		}

		static Delegate cb_onOfferwallAdCredited_IIZ;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type mirrors the Java signature (IIZ)Z after the JNI environment and this
		/// pointers: two ints and a boolean in, one boolean out.
		/// </summary>
		static Delegate GetOnOfferwallAdCredited_IIZHandler ()
		{
			if (cb_onOfferwallAdCredited_IIZ == null)
				cb_onOfferwallAdCredited_IIZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, bool, bool>) n_OnOfferwallAdCredited_IIZ);
			return cb_onOfferwallAdCredited_IIZ;
		}

		/// <summary>
		/// The listener's boolean result goes back unchanged to the Java caller, so the managed
		/// handler's answer becomes the Java method's return value.
		/// </summary>
		static bool n_OnOfferwallAdCredited_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
		{
			global::BraneVel.MediationSDK.SDK.IOfferwallListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnOfferwallAdCredited (p0, p1, p2);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_onOfferwallAdCredited_IIZ;
		/// <summary>
		/// Three stack slots filled in descriptor order, p0 and p1 as Java ints and p2 as a Java
		/// boolean; CallBooleanMethod then returns the Java method's result. For example, p0 = 5,
		/// p1 = 20 and p2 = false fill slots 0, 1 and 2 in that order.
		/// </summary>
		public unsafe bool OnOfferwallAdCredited (int p0, int p1, bool p2)
		{
			if (id_onOfferwallAdCredited_IIZ == IntPtr.Zero)
				id_onOfferwallAdCredited_IIZ = JNIEnv.GetMethodID (class_ref, "onOfferwallAdCredited", "(IIZ)Z");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_onOfferwallAdCredited_IIZ, __args);
			return __ret;
		}

		static Delegate cb_onOfferwallAvailable_Z;
#pragma warning disable 0169
		/// <summary>
		/// Created on the first request and cached in the static field, so every later request
		/// returns the same delegate.
		/// </summary>
		static Delegate GetOnOfferwallAvailable_ZHandler ()
		{
			if (cb_onOfferwallAvailable_Z == null)
				cb_onOfferwallAvailable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnOfferwallAvailable_Z);
			return cb_onOfferwallAvailable_Z;
		}

		static void n_OnOfferwallAvailable_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Java.Lang.Object.GetObject<IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnOfferwallAvailable (p0);
		}
#pragma warning restore 0169

		IntPtr id_onOfferwallAvailable_Z;
		/// <summary>
		/// A single boolean goes in one JValue slot, matching the descriptor (Z)V.
		/// </summary>
		public unsafe void OnOfferwallAvailable (bool p0)
		{
			if (id_onOfferwallAvailable_Z == IntPtr.Zero)
				id_onOfferwallAvailable_Z = JNIEnv.GetMethodID (class_ref, "onOfferwallAvailable", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onOfferwallAvailable_Z, __args);
		}

		static Delegate cb_onOfferwallClosed;
#pragma warning disable 0169
		static Delegate GetOnOfferwallClosedHandler ()
		{
			if (cb_onOfferwallClosed == null)
				cb_onOfferwallClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnOfferwallClosed);
			return cb_onOfferwallClosed;
		}

		static void n_OnOfferwallClosed (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnOfferwallClosed ();
		}
#pragma warning restore 0169

		IntPtr id_onOfferwallClosed;
		/// <summary>
		/// The method takes no arguments, so it is called without an argument array.
		/// </summary>
		public void OnOfferwallClosed ()
		{
			if (id_onOfferwallClosed == IntPtr.Zero)
				id_onOfferwallClosed = JNIEnv.GetMethodID (class_ref, "onOfferwallClosed", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onOfferwallClosed);
		}

		static Delegate cb_onOfferwallOpened;
#pragma warning disable 0169
		static Delegate GetOnOfferwallOpenedHandler ()
		{
			if (cb_onOfferwallOpened == null)
				cb_onOfferwallOpened = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnOfferwallOpened);
			return cb_onOfferwallOpened;
		}

		static void n_OnOfferwallOpened (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnOfferwallOpened ();
		}
#pragma warning restore 0169

		IntPtr id_onOfferwallOpened;
		/// <summary>
		/// The method ID is cached per wrapper instance because it is resolved from this object's
		/// class_ref.
		/// </summary>
		public void OnOfferwallOpened ()
		{
			if (id_onOfferwallOpened == IntPtr.Zero)
				id_onOfferwallOpened = JNIEnv.GetMethodID (class_ref, "onOfferwallOpened", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onOfferwallOpened);
		}

		static Delegate cb_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
#pragma warning disable 0169
		static Delegate GetOnOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler ()
		{
			if (cb_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == null)
				cb_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_);
			return cb_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		}

		/// <summary>
		/// Same conversion as the credits-failed callback, applied to the show-failure error.
		/// </summary>
		static void n_OnOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BraneVel.MediationSDK.SDK.IOfferwallListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IOfferwallListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::BraneVel.MediationSDK.Logger.LorvoDorError p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnOfferwallShowFailed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		/// <summary>
		/// The error object's Java reference goes in one stack slot, and the lookup uses the exact
		/// descriptor that names the LorvoDorError class.
		/// </summary>
		public unsafe void OnOfferwallShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			if (id_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == IntPtr.Zero)
				id_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNIEnv.GetMethodID (class_ref, "onOfferwallShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_, __args);
		}
	}
}
