/*
 * Lets a Java object of the abstract ShareButtonBase type be used from C# by forwarding its two
 * abstract getters to that object through JNI. Each getter looks up its Java method ID on first
 * use, keeps it in a static field, then calls the method on Handle and converts the result.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Xamarin.Facebook.Share.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.share.widget']/class[@name='ShareButtonBase']"
	[global::Android.Runtime.Register ("com/facebook/share/widget/ShareButtonBase", DoNotGenerateAcw=true)]
	internal class ShareButtonBaseInvoker : ShareButtonBase {
		protected override global::System.Type ThresholdType {
			get { return typeof (ShareButtonBaseInvoker); }
		}

		static IntPtr id_getDialog;
		protected override unsafe global::Xamarin.Facebook.Internal.FacebookDialogBase Dialog {
			[Register ("getDialog", "()Lcom/facebook/internal/FacebookDialogBase;", "GetGetDialogHandler")]
			get {
				// The method ID is resolved once and then shared by every instance.
				if (id_getDialog == IntPtr.Zero)
					id_getDialog = JNIEnv.GetMethodID (class_ref, "getDialog", "()Lcom/facebook/internal/FacebookDialogBase;");
				try {
					// TransferLocalRef hands the returned local reference to the managed wrapper,
					// which takes over releasing it.
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FacebookDialogBase> (JNIEnv.CallObjectMethod (Handle, id_getDialog), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getDefaultRequestCode;
		protected override unsafe int DefaultRequestCode {
			[Register ("getDefaultRequestCode", "()I", "GetGetDefaultRequestCodeHandler")]
			get {
				if (id_getDefaultRequestCode == IntPtr.Zero)
					id_getDefaultRequestCode = JNIEnv.GetMethodID (class_ref, "getDefaultRequestCode", "()I");
				try {
					// A Java int maps directly to a C# int, so no wrapping is needed.
					return JNIEnv.CallIntMethod (Handle, id_getDefaultRequestCode);
				} finally {
				}
			}
		}

		/// <summary>
		/// Wraps an existing Java object handle, and transfer says how ownership of that reference
		/// is handled.
		/// </summary>
		public ShareButtonBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
