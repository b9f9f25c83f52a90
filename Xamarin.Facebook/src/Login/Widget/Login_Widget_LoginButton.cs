using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login.Widget
{
	/// <summary>
	/// Binding of the Facebook login button; DeviceLoginButton extends it. Instances only come
	/// from Java (an inflated layout).
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/login/widget/LoginButton", DoNotGenerateAcw=true)]
	public partial class LoginButton : global::Android.Widget.Button
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/login/widget/LoginButton", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LoginButton); }
		}

		protected LoginButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
