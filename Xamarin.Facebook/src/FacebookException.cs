/*
 * Wraps the Java FacebookException class as a managed RuntimeException subclass, so that exception
 * objects created on the Java side can be represented and caught in managed code.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	/// <summary>
	/// Binding of the SDK's unchecked exception, passed to IFacebookCallback.OnError and the
	/// other failure callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/FacebookException", DoNotGenerateAcw=true)]
	public partial class FacebookException : global::Java.Lang.RuntimeException {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass stores the resolved class in java_class_handle through the ref
				// argument, so only the first read does the lookup.
				return JNIEnv.FindClass ("com/facebook/FacebookException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookException); }
		}

		protected FacebookException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
