using System;
using Android.Runtime;

namespace BraneVel.MediationSDK.Logger
{
	/// <summary>
	/// Binding for the Java error object the mediation SDK hands to its listener callbacks; it is
	/// only ever wrapped, never created from managed code.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/logger/LorvoDorError", DoNotGenerateAcw=true)]
	public class LorvoDorError : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/lorvodor/mediationsdk/logger/LorvoDorError", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LorvoDorError); }
		}

		protected LorvoDorError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
