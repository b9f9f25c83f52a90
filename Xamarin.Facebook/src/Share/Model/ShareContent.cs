using System;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Model
{
	/// <summary>
	/// Binding of the abstract base of the shareable contents (links, photos, videos) that
	/// MessageDialog sends.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/share/model/ShareContent", DoNotGenerateAcw=true)]
	public abstract partial class ShareContent : global::Java.Lang.Object, IShareModel, global::Android.OS.IParcelable {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/share/model/ShareContent", ref java_class_handle);
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ShareContent); }
		}

		protected ShareContent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	/// <summary>
	/// Wraps a Java ShareContent of a subclass that has no managed binding.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/share/model/ShareContent", DoNotGenerateAcw=true)]
	internal partial class ShareContentInvoker : ShareContent {

		public ShareContentInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (ShareContentInvoker); }
		}
	}
}
