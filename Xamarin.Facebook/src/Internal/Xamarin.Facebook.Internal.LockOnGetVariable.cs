/*
 * Wraps a generic Java class whose one bound member is a virtual value getter, and lets Java call
 * back into managed overrides of it. Reading Value resolves the method ID once. It then calls Java
 * virtually when the object is exactly this type, and non-virtually for managed subclasses. Java
 * reaches a managed override through GetGetValueHandler, which builds a delegate to n_GetValue
 * once. n_GetValue finds the managed wrapper for the Java this pointer and hands its Value back to
 * Java as a new local reference.
 */
using Android.Runtime;
using Android.Views;
using Java.Interop;
using System;
using Bolts;


namespace Xamarin.Facebook.Internal {
	[Register ("com/facebook/internal/LockOnGetVariable", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class LockOnGetVariable : Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/LockOnGetVariable", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (LockOnGetVariable); }
		}

		protected LockOnGetVariable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_Object_;

		static IntPtr id_ctor_Ljava_util_concurrent_Callable_;

		static Delegate cb_getValue;
		static IntPtr id_getValue;
		public virtual unsafe Java.Lang.Object Value {
			[Register ("getValue", "()Ljava/lang/Object;", "GetGetValueHandler")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()Ljava/lang/Object;");
				try {
					// For a managed subclass, a virtual Java call would come back through
					// n_GetValue into the same override and recurse without end, so the base Java
					// method is called non-virtually instead.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_getValue), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getValue", "()Ljava/lang/Object;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetValueHandler ()
		{
			// The delegate is built once and kept in a static field, so later requests reuse it
			// and it stays reachable while Java can call through it.
			if (cb_getValue == null) {
				cb_getValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValue);
			}
			return cb_getValue;
		}

		static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this reference belongs to the calling Java frame; the
			// wrapper must not release it.
			global::Xamarin.Facebook.Internal.LockOnGetVariable __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.LockOnGetVariable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the value, which Java owns
			// once the call returns.
			return JNIEnv.ToLocalJniHandle (__this.Value);
		}
	}
}
