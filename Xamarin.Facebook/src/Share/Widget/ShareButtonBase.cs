using System;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Widget
{
	/// <summary>
	/// Binding of the abstract base of ShareButton and SendButton: a button that opens its
	/// dialog with the default request code. ShareButtonBaseInvoker wraps other subclasses.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/share/widget/ShareButtonBase", DoNotGenerateAcw=true)]
	public abstract class ShareButtonBase : global::Android.Widget.Button
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/share/widget/ShareButtonBase", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ShareButtonBase); }
		}

		protected ShareButtonBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		protected abstract int DefaultRequestCode {
			[Register ("getDefaultRequestCode", "()I", "GetGetDefaultRequestCodeHandler")]
			get;
		}

		protected abstract global::Xamarin.Facebook.Internal.FacebookDialogBase Dialog {
			[Register ("getDialog", "()Lcom/facebook/internal/FacebookDialogBase;", "GetGetDialogHandler")]
			get;
		}
	}
}
