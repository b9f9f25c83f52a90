/*
 * Wraps a Java object that implements com.facebook.FacebookDialog so managed code can call
 * canShow, show and both registerCallback overloads through JNI, and so Java calls on a managed
 * implementation can reach it. The constructor checks the handle's class and keeps a global
 * reference to the instance's runtime class. Each outgoing call looks up its method ID against
 * that reference the first time and caches it. It then turns object arguments into local JNI
 * references, packs them into a stack array and deletes the references in a finally block.
 * Incoming calls enter through static n_ methods, whose delegates are created on first request and
 * cached.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']"
	[Register ("com/facebook/FacebookDialog", DoNotGenerateAcw=true)]
	internal class IFacebookDialogInvoker : Java.Lang.Object, IFacebookDialog {
		/// <summary>
		/// Global reference to the wrapped instance's own runtime class, which may be a subclass of
		/// FacebookDialog; created in the constructor and released in Dispose, and every method ID
		/// below is resolved against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Resolved once when the type initializes; only Validate uses it, to test incoming handles
		/// against the interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/facebook/FacebookDialog");

		/// <summary>
		/// Validate runs before the base constructor sees the handle, so a handle of the wrong
		/// class throws before any wrapper state exists.
		/// </summary>
		public IFacebookDialogInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference valid only in the current JNI frame;
			// promoting it to a global one and deleting the local keeps the class usable on later
			// calls without holding a local slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IFacebookDialogInvoker); }
		}

		/// <summary>
		/// Returns the managed peer registered for the handle, creating one if needed; transfer
		/// states whether the caller's reference is taken over.
		/// </summary>
		public static IFacebookDialog GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFacebookDialog> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose class does not implement FacebookDialog fails with
			// InvalidCastException, and the message names the actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.facebook.FacebookDialog"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Checking and then zeroing class_ref means a second Dispose does not delete the same
			// global reference twice; it is freed before the base releases the instance handle.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Delegate for Java-to-managed dispatch of canShow, built on the first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_canShow_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name from the Register attribute on CanShow rather than by direct call.
		/// </summary>
		static Delegate GetCanShow_Ljava_lang_Object_Handler ()
		{
			if (cb_canShow_Ljava_lang_Object_ == null)
				cb_canShow_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_CanShow_Ljava_lang_Object_);
			return cb_canShow_Ljava_lang_Object_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Runs when Java calls canShow on an object backed by a managed implementation; both
		/// handles are wrapped with DoNotTransfer because the references belong to the JNI caller,
		/// and the managed result goes straight back to Java.
		/// </summary>
		static bool n_CanShow_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IFacebookDialog __this = global::Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.CanShow (p0);
			return __ret;
		}

		/// <summary>
		/// Per-instance cache of the canShow method ID; zero until the first call resolves it.
		/// </summary>
		IntPtr id_canShow_Ljava_lang_Object_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='canShow' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("canShow", "(Ljava/lang/Object;)Z", "GetCanShow_Ljava_lang_Object_Handler")]
		public unsafe bool CanShow (Java.Lang.Object p0)
		{
			if (id_canShow_Ljava_lang_Object_ == IntPtr.Zero)
				id_canShow_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "canShow", "(Ljava/lang/Object;)Z");
			// Makes a fresh local reference for the argument, which the finally block deletes even
			// when the Java method throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Calls through this instance's handle with the one-slot argument array; the JNI
				// boolean becomes the return value.
				var __rm = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_canShow_Ljava_lang_Object_, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler ()
		{
			if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == null)
				cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_);
			return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Incoming registerCallback: the manager and callback handles are wrapped as their
		/// interfaces without taking ownership, then forwarded to the managed implementation.
		/// </summary>
		static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IFacebookDialog __this = global::Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			ICallbackManager p0 = global::Java.Lang.Object.GetObject<ICallbackManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			IFacebookCallback p1 = global::Java.Lang.Object.GetObject<IFacebookCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (p0, p1);
		}

		/// <summary>
		/// Cached ID for the two-argument registerCallback overload, distinct from the
		/// three-argument one because the JNI signatures differ.
		/// </summary>
		IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;com.facebook.FacebookDialog.Result&gt;']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler")]
		public unsafe void RegisterCallback (ICallbackManager p0, IFacebookCallback p1)
		{
			if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
				id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
			try {
				// Two slots, in the order of the signature's two object parameters: manager first,
				// callback second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
#pragma warning disable 0169
		static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler ()
		{
			if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == null)
				cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I);
			return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same as the two-argument handler, with the Java int forwarded unchanged as p2.
		/// </summary>
		static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			IFacebookDialog __this = global::Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			ICallbackManager p0 = global::Java.Lang.Object.GetObject<ICallbackManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			IFacebookCallback p1 = global::Java.Lang.Object.GetObject<IFacebookCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (p0, p1, p2);
		}

		/// <summary>
		/// Cached ID for the overload whose signature ends in I, the extra int parameter.
		/// </summary>
		IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='registerCallback' and count(parameter)=3 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;com.facebook.FacebookDialog.Result&gt;'] and parameter[3][@type='int']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler")]
		public unsafe void RegisterCallback (ICallbackManager p0, IFacebookCallback p1, int p2)
		{
			if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == IntPtr.Zero)
				id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// The int travels by value inside the JValue, so only the two object arguments
				// need local references and cleanup.
				__args [2] = new JValue (p2);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_show_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetShow_Ljava_lang_Object_Handler ()
		{
			if (cb_show_Ljava_lang_Object_ == null)
				cb_show_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Show_Ljava_lang_Object_);
			return cb_show_Ljava_lang_Object_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Incoming show: wraps the Java argument as a plain Java.Lang.Object and hands it to the
		/// managed Show, which returns nothing to Java.
		/// </summary>
		static void n_Show_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IFacebookDialog __this = global::Java.Lang.Object.GetObject<IFacebookDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Show (p0);
		}

		/// <summary>
		/// Per-instance cache of the show method ID, filled on the first call.
		/// </summary>
		IntPtr id_show_Ljava_lang_Object_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='show' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("show", "(Ljava/lang/Object;)V", "GetShow_Ljava_lang_Object_Handler")]
		public unsafe void Show (Java.Lang.Object p0)
		{
			if (id_show_Ljava_lang_Object_ == IntPtr.Zero)
				id_show_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "show", "(Ljava/lang/Object;)V");
			// Local reference for the argument, released in the finally block after the void call
			// returns or throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_show_Ljava_lang_Object_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
