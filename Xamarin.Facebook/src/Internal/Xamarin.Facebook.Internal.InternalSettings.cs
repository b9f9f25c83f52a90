/*
 * Exposes a Java class to managed code through JNI. A parameterless constructor creates the Java
 * object, and a static property returns a string from a static Java method. The Java class handle
 * and each method ID are looked up on first use and kept in static fields, so every later call
 * skips the lookup.
 */
using Android.Runtime;
using Android.Views;
using Java.Interop;
using System;
using Bolts;


namespace Xamarin.Facebook.Internal {
	[Register ("com/facebook/internal/InternalSettings", DoNotGenerateAcw=true)]
	public class InternalSettings : Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle on the first call and returns the cached
				// handle afterwards; ThresholdClass and every method-ID lookup below depend on it.
				return JNIEnv.FindClass ("com/facebook/internal/InternalSettings", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (InternalSettings); }
		}

		protected InternalSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public InternalSettings () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached to this object, so no second
			// Java instance may be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass must get an instance of its own registered Java type rather
				// than this base class, so the Java object matches the subclass.
				if (GetType () != typeof (InternalSettings)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]),
							JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance returns a local reference that SetHandle takes over
					// (TransferLocalRef); FinishCreateInstance then runs the Java constructor on
					// that handle.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				this.SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_getCustomUserAgent;
		public static string CustomUserAgent {
			[Register ("getCustomUserAgent", "()Ljava/lang/String;", "GetGetCustomUserAgentHandler")]
			get {
				if (id_getCustomUserAgent == IntPtr.Zero)
					id_getCustomUserAgent = JNIEnv.GetStaticMethodID (class_ref, "getCustomUserAgent", "()Ljava/lang/String;");
				try {
					// GetString takes ownership of the local reference returned by the static call
					// and converts it to a .NET string.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getCustomUserAgent), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_setCustomUserAgent_Ljava_lang_String_;

	}
}
