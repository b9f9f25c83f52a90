using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	/// <summary>
	/// Binding of one call from a dialog into the Facebook app or its web fallback, as made by
	/// FacebookDialogBase.CreateBaseAppCall and the ModeHandler.CreateAppCall overloads.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/AppCall", DoNotGenerateAcw=true)]
	public partial class AppCall : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/AppCall", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppCall); }
		}

		protected AppCall (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
