/*
 * Wraps an existing Java object that implements the rewarded-interstitial listener so managed code
 * can call it, and routes Java calls back into the managed object bound to a Java instance.
 * Construction checks the handle's Java class and keeps a global reference to the object's class
 * for method lookup, which Dispose releases. The method ID is resolved on the first call and
 * reused after that.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedInterstitialListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/RewardedInterstitialListener", DoNotGenerateAcw=true)]
	internal class IRewardedInterstitialListenerInvoker : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener {

		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IRewardedInterstitialListenerInvoker); }
		}

		public static new global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming the actual Java class when the handle is not an
			// instance of the listener interface. It runs inside the base constructor argument, so
			// a wrong handle is never adopted.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorvodor.mediationsdk.sdk.RewardedInterstitialListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing class_ref after deletion keeps a repeated Dispose from deleting the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRewardedInterstitialListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current native
			// frame, so it is promoted to a global one and the local is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onInterstitialAdRewarded;
#pragma warning disable 0169
		static Delegate GetOnInterstitialAdRewardedHandler ()
		{
			if (cb_onInterstitialAdRewarded == null)
				cb_onInterstitialAdRewarded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnInterstitialAdRewarded);
			return cb_onInterstitialAdRewarded;
		}

		/// <summary>
		/// Entry from Java: finds the managed object bound to the Java instance without taking
		/// ownership of its reference, then invokes its method.
		/// </summary>
		static void n_OnInterstitialAdRewarded (IntPtr jnienv, IntPtr native__this)
		{
			global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInterstitialAdRewarded ();
		}
#pragma warning restore 0169

		IntPtr id_onInterstitialAdRewarded;
		public unsafe void OnInterstitialAdRewarded ()
		{
			if (id_onInterstitialAdRewarded == IntPtr.Zero)
				id_onInterstitialAdRewarded = JNIEnv.GetMethodID (class_ref, "onInterstitialAdRewarded", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onInterstitialAdRewarded);
		}

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/lorvodor/mediationsdk/sdk/RewardedInterstitialListener");

	}
}
