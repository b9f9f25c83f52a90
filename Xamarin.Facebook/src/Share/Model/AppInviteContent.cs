/*
 * Wraps an existing Java AppInviteContent so managed code can hand it to the share APIs as a share
 * model and parcelable.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Model
{
	/// <summary>
	/// Binding of the content AppInviteDialog shows (app link and preview image).
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/share/model/AppInviteContent", DoNotGenerateAcw=true)]
	public sealed partial class AppInviteContent : global::Java.Lang.Object, IShareModel, global::Android.OS.IParcelable {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Resolves the Java class on first use and keeps its handle in java_class_handle
				// for later reads.
				return JNIEnv.FindClass ("com/facebook/share/model/AppInviteContent", ref java_class_handle);
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppInviteContent); }
		}

		/// <summary>
		/// Adopts or copies the given Java reference, as transfer directs.
		/// </summary>
		internal AppInviteContent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
