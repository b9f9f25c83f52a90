using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login
{
	/// <summary>
	/// Binding of the Java enum that says how LoginManager signs in (native app, web view, ...).
	/// Values only come from Java, through LoginManager.LoginBehavior.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/login/LoginBehavior", DoNotGenerateAcw=true)]
	public sealed partial class LoginBehavior : global::Java.Lang.Enum {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/login/LoginBehavior", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LoginBehavior); }
		}

		internal LoginBehavior (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}
	}
}
