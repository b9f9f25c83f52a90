/*
 * Binds the Java WebDialog class as an Android Dialog subclass, so that dialog instances created
 * in Java can be wrapped and used from managed code.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	/// <summary>
	/// Binding of the dialog that shows a Facebook web page; FacebookWebFallbackDialog extends it.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/WebDialog", DoNotGenerateAcw=true)]
	public partial class WebDialog : global::Android.App.Dialog {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/WebDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (WebDialog); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java dialog; the transfer value
		/// decides whether the wrapper owns the handle or only borrows it.
		/// </summary>
		protected WebDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
