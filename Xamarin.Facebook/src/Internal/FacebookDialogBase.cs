/*
 * Binds the Java FacebookDialogBase so managed code can ask a dialog whether it can show a
 * content, show it and register result callbacks, each through a JNI call on the Java object
 * behind Handle. The abstract members are the hooks a subclass supplies: its ordered mode
 * handlers, its base AppCall and its callback registration. FacebookDialogBaseInvoker fills those
 * hooks by calling straight into Java, so a Java dialog with no managed binding can still be
 * wrapped as a FacebookDialogBase. Method IDs are looked up lazily on first call and cached in
 * static fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	/// <summary>
	/// Binding of the abstract base of the SDK dialogs (AppInviteDialog, MessageDialog). The
	/// Java generic FacebookDialogBase&lt;CONTENT, RESULT&gt; is bound with Java.Lang.Object for
	/// both type parameters; a subclass lists its ModeHandlers, each of which says whether it
	/// can show a content and makes the AppCall for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"CONTENT", "RESULT"})]
	public abstract partial class FacebookDialogBase : global::Java.Lang.Object, global::Xamarin.Facebook.IFacebookDialog {

		// Java class handle cache for FacebookDialogBase. The invoker declares none of its own, so
		// its method lookups resolve against this class too.
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/FacebookDialogBase", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookDialogBase); }
		}

		protected FacebookDialogBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Abstract, so a managed subclass supplies the list. The connector named in Register lets
		// Java's getOrderedModeHandlers reach that override.
		protected abstract IList<ModeHandler> OrderedModeHandlers {
			[Register ("getOrderedModeHandlers", "()Ljava/util/List;", "GetGetOrderedModeHandlersHandler")]
			get;
		}

		// A managed subclass implements this. When Java calls createBaseAppCall, the registered
		// connector routes the call to the override.
		[Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "GetCreateBaseAppCallHandler")]
		protected abstract global::Xamarin.Facebook.Internal.AppCall CreateBaseAppCall ();

		// Takes the concrete CallbackManagerImpl, not the ICallbackManager interface that the
		// public RegisterCallback overloads accept.
		[Register ("registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_Handler")]
		protected abstract void RegisterCallbackImpl (global::Xamarin.Facebook.Internal.CallbackManagerImpl p0, global::Xamarin.Facebook.IFacebookCallback p1);

		// Shared by every FacebookDialogBase wrapper, and filled only on the first CanShow call
		// that reaches the virtual branch's lookup.
		static IntPtr id_canShow_Ljava_lang_Object_;
		[Register ("canShow", "(Ljava/lang/Object;)Z", "")]
		public virtual unsafe bool CanShow (global::Java.Lang.Object p0)
		{
			if (id_canShow_Ljava_lang_Object_ == IntPtr.Zero)
				id_canShow_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "canShow", "(Ljava/lang/Object;)Z");
			// The content goes to Java as the handle of its wrapper. CONTENT is erased to
			// java.lang.Object in the JNI signature, so any Java object is accepted here.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// When this object is exactly the bound type, the call is virtual and Java picks the
			// override. For a managed subclass the call is nonvirtual on the bound class, so
			// Java's own canShow runs instead of dispatching back into the managed override and
			// recursing. In that branch the method ID is looked up on every call.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_canShow_Ljava_lang_Object_, __args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShow", "(Ljava/lang/Object;)Z"), __args);
		}

		static IntPtr id_show_Ljava_lang_Object_;
		[Register ("show", "(Ljava/lang/Object;)V", "")]
		public virtual unsafe void Show (global::Java.Lang.Object p0)
		{
			if (id_show_Ljava_lang_Object_ == IntPtr.Zero)
				id_show_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "show", "(Ljava/lang/Object;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same dispatch rule as CanShow. Invoker instances report their own ThresholdType and
			// so take the virtual branch, where Java runs the real subclass's show.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_show_Ljava_lang_Object_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "show", "(Ljava/lang/Object;)V"), __args);
		}

		// Cache for the two-argument overload. The three-argument overload below has its own
		// field, because its JNI signature is a different method.
		static IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "")]
		public virtual unsafe void RegisterCallback (global::Xamarin.Facebook.ICallbackManager p0, global::Xamarin.Facebook.IFacebookCallback p1)
		{
			if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
				id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V"), __args);
		}

		// The extra int goes to Java as a plain jint. Its meaning is decided by the Java method.
		static IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I;
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V", "")]
		public virtual unsafe void RegisterCallback (global::Xamarin.Facebook.ICallbackManager p0, global::Xamarin.Facebook.IFacebookCallback p1, int p2)
		{
			if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I == IntPtr.Zero)
				id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V");
			// Three slots: the two wrapped objects passed as handles, then the int.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V"), __args);
		}

		/// <summary>
		/// One way of showing a content (native app, web fallback, ...). The subclasses also bind
		/// typed CanShow/CreateAppCall overloads for their own content class.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase$ModeHandler", DoNotGenerateAcw=true)]
		public abstract partial class ModeHandler : global::Java.Lang.Object {

			/// <summary>
			/// The nested Java class is looked up by its $ModeHandler binary name. This cache is
			/// separate from the outer class's handle.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/internal/FacebookDialogBase$ModeHandler", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ModeHandler); }
			}

			protected ModeHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The content and the bool go to Java unchanged. The connector in Register lets Java
			/// call a managed override of this method.
			/// </summary>
			[Register ("canShow", "(Ljava/lang/Object;Z)Z", "GetCanShow_Ljava_lang_Object_ZHandler")]
			public abstract bool CanShow (global::Java.Lang.Object p0, bool p1);

			/// <summary>
			/// The content parameter is a plain Java.Lang.Object, because the generic parameter is
			/// erased to Object in the JNI signature.
			/// </summary>
			[Register ("createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;", "GetCreateAppCall_Ljava_lang_Object_Handler")]
			public abstract global::Xamarin.Facebook.Internal.AppCall CreateAppCall (global::Java.Lang.Object p0);
		}
	}

	/// <summary>
	/// Wraps a Java dialog of a subclass that has no managed binding, such as the one
	/// ShareButtonBase.Dialog returns.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/internal/FacebookDialogBase", DoNotGenerateAcw=true)]
	internal partial class FacebookDialogBaseInvoker : FacebookDialogBase {

		/// <summary>
		/// The runtime calls this (IntPtr, JniHandleOwnership) constructor to wrap an existing Java
		/// dialog handle in the invoker.
		/// </summary>
		public FacebookDialogBaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Makes GetType() equal ThresholdType for invoker instances. As a result, the inherited
		/// CanShow, Show and RegisterCallback take their virtual branch, and Java dispatches to the
		/// actual subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookDialogBaseInvoker); }
		}

		static IntPtr id_getOrderedModeHandlers;
		protected override IList<FacebookDialogBase.ModeHandler> OrderedModeHandlers {
			[Register ("getOrderedModeHandlers", "()Ljava/util/List;", "GetGetOrderedModeHandlersHandler")]
			get {
				if (id_getOrderedModeHandlers == IntPtr.Zero)
					id_getOrderedModeHandlers = JNIEnv.GetMethodID (class_ref, "getOrderedModeHandlers", "()Ljava/util/List;");
				// FromJniHandle takes over the returned local reference and exposes the
				// java.util.List as a managed IList whose elements are read as ModeHandler.
				return global::Android.Runtime.JavaList<FacebookDialogBase.ModeHandler>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getOrderedModeHandlers), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_createBaseAppCall;
		[Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "GetCreateBaseAppCallHandler")]
		protected override global::Xamarin.Facebook.Internal.AppCall CreateBaseAppCall ()
		{
			if (id_createBaseAppCall == IntPtr.Zero)
				id_createBaseAppCall = JNIEnv.GetMethodID (class_ref, "createBaseAppCall", "()Lcom/facebook/internal/AppCall;");
			// GetObject takes ownership of the returned local reference and gives back a managed
			// AppCall wrapper. A null Java result gives null.
			return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallObjectMethod (Handle, id_createBaseAppCall), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Lazily filled ID for the Java registerCallbackImpl, resolved against the
		/// FacebookDialogBase class.
		/// </summary>
		static IntPtr id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
		[Register ("registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_Handler")]
		protected override unsafe void RegisterCallbackImpl (global::Xamarin.Facebook.Internal.CallbackManagerImpl p0, global::Xamarin.Facebook.IFacebookCallback p1)
		{
			if (id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
				id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// There is no ThresholdType check here. The call always dispatches virtually to the
			// Java object's own registerCallbackImpl.
			JNIEnv.CallVoidMethod (Handle, id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_, __args);
		}
	}
}
