using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	/// <summary>
	/// Binding of the immutable Java access token. Instances only come from Java, for example
	/// through LoginResult.AccessToken or an AccessTokenTracker callback.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/AccessToken", DoNotGenerateAcw=true)]
	public sealed partial class AccessToken : global::Java.Lang.Object, global::Android.OS.IParcelable {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/AccessToken", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AccessToken); }
		}

		internal AccessToken (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
