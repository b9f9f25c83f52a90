using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	/// <summary>
	/// Binding of CallbackManager.Factory, which makes the callback manager that LoginManager and the
	/// dialogs register their callbacks on, and that the activity passes its results to.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/CallbackManager$Factory", DoNotGenerateAcw=true)]
	public partial class CallbackManagerFactory : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/CallbackManager$Factory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CallbackManagerFactory); }
		}

		protected CallbackManagerFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_create;
		/// <summary>
		/// create() makes a CallbackManagerImpl, so the result is wrapped as one.
		/// </summary>
		[Register ("create", "()Lcom/facebook/CallbackManager;", "")]
		public static unsafe global::Xamarin.Facebook.ICallbackManager Create ()
		{
			if (id_create == IntPtr.Zero)
				id_create = JNIEnv.GetStaticMethodID (class_ref, "create", "()Lcom/facebook/CallbackManager;");
			try {
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.CallbackManagerImpl> (JNIEnv.CallStaticObjectMethod (class_ref, id_create), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
