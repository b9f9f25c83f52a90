/*
 * Gives managed code a typed proxy for a Java rewarded-video listener, and a path for Java calls
 * back into managed implementations. Outgoing, each interface method resolves its Java method ID
 * on first use from the class reference taken at construction, packs any argument into a JValue
 * and calls the wrapped object. Incoming, each static n_ method, reached through a lazily created
 * wrapper delegate, finds the managed listener behind the Java instance and calls its interface
 * method.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/RewardedVideoListener", DoNotGenerateAcw=true)]
	internal class IRewardedVideoListenerInvoker : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IRewardedVideoListener {

		/// <summary>
		/// Global reference to the wrapped object's runtime class. Method IDs are looked up on it,
		/// and it stays valid across calls until Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Reports the cached class and this invoker type to the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IRewardedVideoListenerInvoker); }
		}

		/// <summary>
		/// Hides the base GetObject so callers get the result typed as the listener interface; the
		/// transfer flag decides whether the wrapper takes ownership of the handle.
		/// </summary>
		public static new global::BraneVel.MediationSDK.SDK.IRewardedVideoListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Compares the handle against the interface class held in java_class_ref and throws
			// InvalidCastException naming the object's real Java class on a mismatch. Because
			// Validate is called in the base constructor argument, a wrong handle is rejected
			// before any wrapper exists.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorvodor.mediationsdk.sdk.RewardedVideoListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global class reference is deleted once and zeroed so that a second Dispose skips
			// it; the base disposal runs afterwards.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRewardedVideoListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// A local class reference is valid only within the current native frame, so it is
			// promoted to a global reference for later method lookups and the local one is freed
			// at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Stored statically and built on the first request, so every Java-to-managed call for this
		/// method reuses one native-callable wrapper.
		/// </summary>
		static Delegate cb_onRewardedVideoAdClosed;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdClosedHandler ()
		{
			if (cb_onRewardedVideoAdClosed == null)
				cb_onRewardedVideoAdClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnRewardedVideoAdClosed);
			return cb_onRewardedVideoAdClosed;
		}

		static void n_OnRewardedVideoAdClosed (IntPtr jnienv, IntPtr native__this)
		{
			// Entry point from Java. native__this is resolved to its managed listener without
			// taking ownership of the JNI reference, which stays with the caller, and the call is
			// forwarded.
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdClosed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onRewardedVideoAdClosed;
		public unsafe void OnRewardedVideoAdClosed ()
		{
			// The ID is resolved by name and JNI signature ()V, meaning no arguments and a void
			// return, and then the Java method is called on the wrapped object.
			if (id_onRewardedVideoAdClosed == IntPtr.Zero)
				id_onRewardedVideoAdClosed = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdClosed", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdClosed);
		}

		static Delegate cb_onRewardedVideoAdEnded;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdEndedHandler ()
		{
			if (cb_onRewardedVideoAdEnded == null)
				cb_onRewardedVideoAdEnded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnRewardedVideoAdEnded);
			return cb_onRewardedVideoAdEnded;
		}

		static void n_OnRewardedVideoAdEnded (IntPtr jnienv, IntPtr native__this)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdEnded ();
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAdEnded;
		public unsafe void OnRewardedVideoAdEnded ()
		{
			if (id_onRewardedVideoAdEnded == IntPtr.Zero)
				id_onRewardedVideoAdEnded = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdEnded", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdEnded);
		}

		static Delegate cb_onRewardedVideoAdOpened;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdOpenedHandler ()
		{
			if (cb_onRewardedVideoAdOpened == null)
				cb_onRewardedVideoAdOpened = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnRewardedVideoAdOpened);
			return cb_onRewardedVideoAdOpened;
		}

		static void n_OnRewardedVideoAdOpened (IntPtr jnienv, IntPtr native__this)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdOpened ();
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAdOpened;
		public unsafe void OnRewardedVideoAdOpened ()
		{
			if (id_onRewardedVideoAdOpened == IntPtr.Zero)
				id_onRewardedVideoAdOpened = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdOpened", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdOpened);
		}

		static Delegate cb_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_Handler ()
		{
			if (cb_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_ == null)
				cb_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_);
			return cb_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_;
		}

		static void n_OnRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The second handle is the Placement argument. It is also resolved to its managed
			// wrapper without taking ownership before the managed call.
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::BraneVel.MediationSDK.Model.Placement p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.Placement> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdRewarded (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_;
		public unsafe void OnRewardedVideoAdRewarded (global::BraneVel.MediationSDK.Model.Placement p0)
		{
			// The JNI signature names the Java Placement class as the single argument. The wrapper
			// goes into a one-element JValue array on the stack, which is valid only for this
			// call.
			if (id_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_ == IntPtr.Zero)
				id_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_ = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdRewarded", "(Lcom/lorvodor/mediationsdk/model/Placement;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_, __args);
		}

		static Delegate cb_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler ()
		{
			if (cb_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == null)
				cb_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_);
			return cb_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		}

		static void n_OnRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The error handle is converted to its managed wrapper in the same way before it is
			// forwarded.
			global::BraneVel.MediationSDK.Logger.LorvoDorError p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorError> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdShowFailed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_;
		public unsafe void OnRewardedVideoAdShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			if (id_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ == IntPtr.Zero)
				id_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_ = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_, __args);
		}

		static Delegate cb_onRewardedVideoAdStarted;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAdStartedHandler ()
		{
			if (cb_onRewardedVideoAdStarted == null)
				cb_onRewardedVideoAdStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnRewardedVideoAdStarted);
			return cb_onRewardedVideoAdStarted;
		}

		static void n_OnRewardedVideoAdStarted (IntPtr jnienv, IntPtr native__this)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAdStarted ();
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAdStarted;
		public unsafe void OnRewardedVideoAdStarted ()
		{
			if (id_onRewardedVideoAdStarted == IntPtr.Zero)
				id_onRewardedVideoAdStarted = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAdStarted", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAdStarted);
		}

		static Delegate cb_onRewardedVideoAvailabilityChanged_Z;
#pragma warning disable 0169
		static Delegate GetOnRewardedVideoAvailabilityChanged_ZHandler ()
		{
			// The delegate takes a bool directly, because a Java boolean parameter needs no object
			// lookup.
			if (cb_onRewardedVideoAvailabilityChanged_Z == null)
				cb_onRewardedVideoAvailabilityChanged_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnRewardedVideoAvailabilityChanged_Z);
			return cb_onRewardedVideoAvailabilityChanged_Z;
		}

		static void n_OnRewardedVideoAvailabilityChanged_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedVideoListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedVideoAvailabilityChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRewardedVideoAvailabilityChanged_Z;
		public unsafe void OnRewardedVideoAvailabilityChanged (bool p0)
		{
			// Signature (Z)V denotes one boolean parameter; the value travels in a JValue like the
			// object arguments.
			if (id_onRewardedVideoAvailabilityChanged_Z == IntPtr.Zero)
				id_onRewardedVideoAvailabilityChanged_Z = JNIEnv.GetMethodID (class_ref, "onRewardedVideoAvailabilityChanged", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRewardedVideoAvailabilityChanged_Z, __args);
		}

		/// <summary>
		/// Looked up when the type is initialized, so it is ready before Validate first runs; it is
		/// used only as the instance-of target there.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/lorvodor/mediationsdk/sdk/RewardedVideoListener");

	}
}
