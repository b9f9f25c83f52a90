/*
 * Makes the Java FacebookWebFallbackDialog class usable from managed code as a WebDialog subclass,
 * adding only its own class lookup and the type identity that the base class checks against.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookWebFallbackDialog']"
	[global::Android.Runtime.Register ("com/facebook/internal/FacebookWebFallbackDialog", DoNotGenerateAcw=true)]
	public class FacebookWebFallbackDialog : global::Xamarin.Facebook.Internal.WebDialog {
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/FacebookWebFallbackDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookWebFallbackDialog); }
		}

		/// <summary>
		/// Wraps an existing Java dialog reference; nothing here creates a new dialog.
		/// </summary>
		protected FacebookWebFallbackDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
