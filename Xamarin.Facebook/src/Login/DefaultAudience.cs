using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login
{
	/// <summary>
	/// Binding of the Java enum for who sees what the app publishes (only me, friends, everyone).
	/// Values only come from Java, through LoginManager.DefaultAudience.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/login/DefaultAudience", DoNotGenerateAcw=true)]
	public sealed partial class DefaultAudience : global::Java.Lang.Enum {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/login/DefaultAudience", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DefaultAudience); }
		}

		internal DefaultAudience (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}
	}
}
