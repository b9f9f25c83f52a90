/*
 * Lets managed code call a Java object that implements FacebookCallback, and lets Java call a
 * managed implementation. Outgoing, OnCancel, OnError and OnSuccess look up method ids on the
 * object's own class and call through its handle. Incoming, each Get...Handler builds its delegate
 * once, and its n_ method finds the managed peer and calls the same method on it. The constructor
 * checks the interface and holds the class, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookCallback']"
	[Register ("com/facebook/FacebookCallback", DoNotGenerateAcw=true)]
	internal class IFacebookCallbackInvoker : Java.Lang.Object, IFacebookCallback {
		IntPtr class_ref;

		/// <summary>
		/// The interface class, used only by Validate for the instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/facebook/FacebookCallback");

		/// <summary>
		/// Validate runs before the base constructor, so a handle that is not a FacebookCallback
		/// throws InvalidCastException before any wrapper exists.
		/// </summary>
		public IFacebookCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The object's concrete class is kept as a global reference so it outlives the current
			// JNI frame, and the local reference is deleted at once.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFacebookCallbackInvoker); }
		}

		public static IFacebookCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFacebookCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.facebook.FacebookCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field means a second Dispose does not delete the global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onCancel;
#pragma warning disable 0169
		static Delegate GetOnCancelHandler ()
		{
			// Built once and reused; JNINativeWrapper.CreateDelegate wraps n_OnCancel so a managed
			// exception is not thrown straight across JNI.
			if (cb_onCancel == null)
				cb_onCancel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnCancel);
			return cb_onCancel;
		}

		static void n_OnCancel (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the Java caller; the lookup returns
			// the managed peer of that Java object.
			IFacebookCallback __this = global::Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCancel ();
		}
#pragma warning restore 0169

		/// <summary>
		/// An instance field, not static, because class_ref differs between wrapped objects and
		/// each method id is resolved against it.
		/// </summary>
		IntPtr id_onCancel;
		public unsafe void OnCancel ()
		{
			if (id_onCancel == IntPtr.Zero)
				id_onCancel = JNIEnv.GetMethodID (class_ref, "onCancel", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onCancel);
		}

		static Delegate cb_onError_Lcom_facebook_FacebookException_;
#pragma warning disable 0169
		static Delegate GetOnError_Lcom_facebook_FacebookException_Handler ()
		{
			if (cb_onError_Lcom_facebook_FacebookException_ == null)
				cb_onError_Lcom_facebook_FacebookException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lcom_facebook_FacebookException_);
			return cb_onError_Lcom_facebook_FacebookException_;
		}

		static void n_OnError_Lcom_facebook_FacebookException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IFacebookCallback __this = global::Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.FacebookException p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.FacebookException> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		IntPtr id_onError_Lcom_facebook_FacebookException_;
		public unsafe void OnError (global::Xamarin.Facebook.FacebookException p0)
		{
			if (id_onError_Lcom_facebook_FacebookException_ == IntPtr.Zero)
				id_onError_Lcom_facebook_FacebookException_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lcom/facebook/FacebookException;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onError_Lcom_facebook_FacebookException_, __args);
		}

		static Delegate cb_onSuccess_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetOnSuccess_Ljava_lang_Object_Handler ()
		{
			if (cb_onSuccess_Ljava_lang_Object_ == null)
				cb_onSuccess_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSuccess_Ljava_lang_Object_);
			return cb_onSuccess_Ljava_lang_Object_;
		}

		static void n_OnSuccess_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IFacebookCallback __this = global::Java.Lang.Object.GetObject<IFacebookCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The result arrives as a plain Java.Lang.Object, so the receiving implementation has
			// to cast it to the concrete result type.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess (p0);
		}
#pragma warning restore 0169

		IntPtr id_onSuccess_Ljava_lang_Object_;
		public unsafe void OnSuccess (global::Java.Lang.Object p0)
		{
			if (id_onSuccess_Ljava_lang_Object_ == IntPtr.Zero)
				id_onSuccess_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/lang/Object;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onSuccess_Ljava_lang_Object_, __args);
		}
	}
}
