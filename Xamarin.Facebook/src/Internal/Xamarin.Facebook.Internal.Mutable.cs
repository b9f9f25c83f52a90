/*
 * Binds a generic Java holder class whose one public field is read and written directly through
 * JNI rather than through accessor methods. The getter and setter share one lazily fetched field
 * ID, so either may run first.
 */
using Android.Runtime;
using Android.Views;
using Java.Interop;
using System;
using Bolts;


namespace Xamarin.Facebook.Internal {
	[Register ("com/facebook/internal/Mutable", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class Mutable : Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/Mutable", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (Mutable); }
		}

		protected Mutable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_Object_;
		static IntPtr value_jfieldId;
		[Register ("value")]
		public Java.Lang.Object Value {
			get {
				if (value_jfieldId == IntPtr.Zero)
					value_jfieldId = JNIEnv.GetFieldID (class_ref, "value", "Ljava/lang/Object;");
				// GetObjectField returns a new local reference, which GetObject then owns and
				// releases.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, value_jfieldId);
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (value_jfieldId == IntPtr.Zero)
					value_jfieldId = JNIEnv.GetFieldID (class_ref, "value", "Ljava/lang/Object;");
				// The value becomes a temporary local reference for SetField. The Java field keeps
				// its own reference, so the local one is deleted in finally even if SetField
				// throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, value_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
