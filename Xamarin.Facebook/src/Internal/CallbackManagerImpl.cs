/*
 * Wraps a Java CallbackManagerImpl and forwards OnActivityResult to it through JNI. The class
 * reference and the method ID are looked up on first use and cached in static fields.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	/// <summary>
	/// Binding of the SDK's CallbackManager implementation, which routes activity results to the
	/// callbacks that dialogs and LoginManager register on it.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/CallbackManagerImpl", DoNotGenerateAcw=true)]
	public sealed partial class CallbackManagerImpl : global::Java.Lang.Object, global::Xamarin.Facebook.ICallbackManager {

		/// <summary>
		/// Filled by FindClass on the first read of class_ref and reused by every later read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/CallbackManagerImpl", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CallbackManagerImpl); }
		}

		internal CallbackManagerImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Stays zero until the first OnActivityResult call resolves it, and is then shared by all
		/// instances.
		/// </summary>
		static IntPtr id_onActivityResult_IILandroid_content_Intent_;
		[Register ("onActivityResult", "(IILandroid/content/Intent;)Z", "")]
		public unsafe bool OnActivityResult (int p0, int p1, global::Android.Content.Intent p2)
		{
			if (id_onActivityResult_IILandroid_content_Intent_ == IntPtr.Zero)
				id_onActivityResult_IILandroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onActivityResult", "(IILandroid/content/Intent;)Z");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// Always a virtual call with no ThresholdType check, because the class is sealed and
			// has no managed subclass to recurse into. Java's boolean comes back unchanged.
			return JNIEnv.CallBooleanMethod (Handle, id_onActivityResult_IILandroid_content_Intent_, __args);
		}
	}
}
