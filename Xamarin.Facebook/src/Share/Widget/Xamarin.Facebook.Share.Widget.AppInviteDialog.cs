/*
 * Exposes the Java AppInviteDialog class and its nested NativeHandler, Result and
 * WebFallbackHandler classes to managed code through JNI. Managed-to-Java calls look up a class
 * handle and a method ID once, keep them in static fields, and then invoke the Java method on the
 * wrapped Handle. Java-to-managed calls go the other way: a lazily built delegate runs an n_
 * method that turns JNI handles into managed wrappers, calls the managed member and returns a
 * local JNI reference. Overridable members choose between a virtual and a nonvirtual Java call,
 * depending on whether the runtime type is exactly the bound type.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Widget {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.share.widget']/class[@name='AppInviteDialog']"
	[global::Android.Runtime.Register ("com/facebook/share/widget/AppInviteDialog", DoNotGenerateAcw=true)]
	public partial class AppInviteDialog : global::Xamarin.Facebook.Internal.FacebookDialogBase {

		/// <summary>
		/// Declared with new so that this class keeps its own cached Java class handle instead of
		/// sharing the base class's field.
		/// </summary>
		internal static   new IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle on first use and returns the stored handle on
				// later calls, so the class lookup happens only once per process.
				return JNIEnv.FindClass ("com/facebook/share/widget/AppInviteDialog", ref java_class_handle);
			}
		}

		/// <summary>
		/// Both Threshold members tell the base wrapper which Java class and managed type this
		/// binding stands for; the dispatch checks in the overridable members below compare against
		/// them.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppInviteDialog); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java instance; transfer states whether the
		/// wrapper takes over the passed reference or only borrows it.
		/// </summary>
		protected AppInviteDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Landroid_app_Activity_;
		static IntPtr id_ctor_Landroid_support_v4_app_Fragment_;
		static IntPtr id_ctor_Landroid_app_Fragment_;

		/// <summary>
		/// Holds the delegate that Java uses to reach a managed override of getOrderedModeHandlers;
		/// it stays null until the runtime first asks for it.
		/// </summary>
		static Delegate cb_getOrderedModeHandlers;
#pragma warning disable 0169
		/// <summary>
		/// The connector named in the Register attribute on OrderedModeHandlers; it builds the
		/// wrapped delegate once and hands back the same instance on every later request.
		/// </summary>
		static Delegate GetGetOrderedModeHandlersHandler ()
		{
			if (cb_getOrderedModeHandlers == null)
				cb_getOrderedModeHandlers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOrderedModeHandlers);
			return cb_getOrderedModeHandlers;
		}

		/// <summary>
		/// Runs when Java calls getOrderedModeHandlers on an object backed by a managed instance,
		/// and forwards the call to the managed property.
		/// </summary>
		static IntPtr n_GetOrderedModeHandlers (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer borrows the incoming this reference, so the wrapper lookup leaves the
			// Java caller's reference alone.
			global::Xamarin.Facebook.Share.Widget.AppInviteDialog __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed IList into a local Java list reference, which is what the Java
			// caller receives as its java.util.List.
			return global::Android.Runtime.JavaList<Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler>.ToLocalJniHandle (__this.OrderedModeHandlers);
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero means the method ID has not been looked up yet; the getter below fills it on first
		/// access.
		/// </summary>
		static IntPtr id_getOrderedModeHandlers;
		/// <summary>
		/// Returns the mode handlers as a JavaList wrapper around the Java list; TransferLocalRef
		/// makes the wrapper own the local reference that the call returns.
		/// </summary>
		protected override global::System.Collections.Generic.IList<Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler> OrderedModeHandlers {
			[Register ("getOrderedModeHandlers", "()Ljava/util/List;", "GetGetOrderedModeHandlersHandler")]
			get {
				if (id_getOrderedModeHandlers == IntPtr.Zero)
					id_getOrderedModeHandlers = JNIEnv.GetMethodID (class_ref, "getOrderedModeHandlers", "()Ljava/util/List;");
				try {

					// Example: a plain AppInviteDialog instance takes the virtual call with the
					// cached ID. A managed subclass takes the nonvirtual call against this class,
					// so Java runs its own getOrderedModeHandlers rather than dispatching back
					// into the subclass override, which would call here again without end. The
					// nonvirtual branch looks up its method ID on every call.
					if (GetType () == ThresholdType)
					    return global::Android.Runtime.JavaList<Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getOrderedModeHandlers), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList<Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOrderedModeHandlers", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached ID of the static Java canShow method; CanShow fills it on first use.
		/// </summary>
		static IntPtr id_canShow;
		[Register ("canShow", "()Z", "")]
		public static new unsafe bool CanShow ()
		{
			// A static method needs GetStaticMethodID; an instance-method ID would not match the
			// static call made below.
			if (id_canShow == IntPtr.Zero)
				id_canShow = JNIEnv.GetStaticMethodID (class_ref, "canShow", "()Z");
			try {
				// Invoked on the class reference rather than on an instance, and the Java boolean
				// is returned unchanged.
				bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_canShow);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java reaches a managed override of createBaseAppCall; it is built
		/// lazily by the connector below.
		/// </summary>
		static Delegate cb_createBaseAppCall;
#pragma warning disable 0169
		static Delegate GetCreateBaseAppCallHandler ()
		{
			if (cb_createBaseAppCall == null)
				cb_createBaseAppCall = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreateBaseAppCall);
			return cb_createBaseAppCall;
		}

		/// <summary>
		/// Forwards a Java createBaseAppCall call to the managed CreateBaseAppCall and returns the
		/// result as a new local JNI reference for the Java side.
		/// </summary>
		static IntPtr n_CreateBaseAppCall (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Share.Widget.AppInviteDialog __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateBaseAppCall ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached instance-method ID for createBaseAppCall, filled on the first call through
		/// CreateBaseAppCall.
		/// </summary>
		static IntPtr id_createBaseAppCall;
		[Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "GetCreateBaseAppCallHandler")]
		protected override unsafe global::Xamarin.Facebook.Internal.AppCall CreateBaseAppCall ()
		{
			if (id_createBaseAppCall == IntPtr.Zero)
				id_createBaseAppCall = JNIEnv.GetMethodID (class_ref, "createBaseAppCall", "()Lcom/facebook/internal/AppCall;");
			try {

				// Uses the same dispatch rule as OrderedModeHandlers. The returned reference is
				// wrapped as an AppCall with TransferLocalRef, so the wrapper owns that local
				// reference.
				if (GetType () == ThresholdType)
				    return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallObjectMethod  (Handle, id_createBaseAppCall), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createBaseAppCall", "()Lcom/facebook/internal/AppCall;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to registerCallbackImpl. It is an Action because the Java method
		/// returns void.
		/// </summary>
		static Delegate cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_Handler ()
		{
			if (cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ == null)
				cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_);
			return cb_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
		}

		/// <summary>
		/// Wraps the Java this, callback manager and callback as managed objects, borrowing each
		/// reference, and then calls the managed RegisterCallbackImpl with them.
		/// </summary>
		static void n_RegisterCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native_callback)
		{
			global::Xamarin.Facebook.Share.Widget.AppInviteDialog __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.Internal.CallbackManagerImpl p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.CallbackManagerImpl> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			// The callback is looked up through the IFacebookCallback interface type, so any Java
			// object that implements the interface can be passed.
			global::Xamarin.Facebook.IFacebookCallback p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.IFacebookCallback> (native_callback, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallbackImpl (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
		static IntPtr id_show_Landroid_app_Activity_Lcom_facebook_share_model_AppInviteContent_;
		static IntPtr id_show_Landroid_app_Fragment_Lcom_facebook_share_model_AppInviteContent_;
		static IntPtr id_show_Landroid_support_v4_app_Fragment_Lcom_facebook_share_model_AppInviteContent_;

		[Register ("com/facebook/share/widget/AppInviteDialog$NativeHandler", DoNotGenerateAcw=true)]
		public partial class NativeHandler : global::Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler {

			/// <summary>
			/// Hides the outer and base handle fields so that NativeHandler caches the handle of
			/// its own nested Java class.
			/// </summary>
			internal static   new IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/widget/AppInviteDialog$NativeHandler", ref java_class_handle);
				}
			}

			/// <summary>
			/// Threshold values for NativeHandler, which the base wrapper uses to identify this
			/// nested class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (NativeHandler); }
			}

			/// <summary>
			/// Wrapping constructor for an existing Java NativeHandler instance, called by the
			/// runtime rather than by user code.
			/// </summary>
			protected NativeHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// First of four callback delegates; they cover canShow and createAppCall, each in an
			/// AppInviteContent-typed form and a Java.Lang.Object-typed form.
			/// </summary>
			static Delegate cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
	#pragma warning disable 0169
			static Delegate GetCanShow_Lcom_facebook_share_model_AppInviteContent_ZHandler ()
			{
				if (cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z == null)
					cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Lcom_facebook_share_model_AppInviteContent_Z);
				return cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
			}

			/// <summary>
			/// The boolean arrives as a JNI primitive and is passed straight through, while the
			/// content handle is wrapped as AppInviteContent before the managed CanShow runs.
			/// </summary>
			static bool n_CanShow_Lcom_facebook_share_model_AppInviteContent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Share.Model.AppInviteContent p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.AppInviteContent> (native_p0, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.CanShow (p0, p1);
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the canShow signature whose first parameter is java.lang.Object.
			/// </summary>
			static Delegate cb_canShow_Ljava_lang_Object_Z;
	#pragma warning disable 0169
			static Delegate GetCanShow_Ljava_lang_Object_ZHandler ()
			{
				if (cb_canShow_Ljava_lang_Object_Z == null)
					cb_canShow_Ljava_lang_Object_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Ljava_lang_Object_Z);
				return cb_canShow_Ljava_lang_Object_Z;
			}

			/// <summary>
			/// Java callers using the Object-typed canShow signature reach the managed CanShow
			/// overload that takes a Java.Lang.Object.
			/// </summary>
			static bool n_CanShow_Ljava_lang_Object_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.CanShow (p0, p1);
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the AppInviteContent-typed createAppCall callback.
			/// </summary>
			static Delegate cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
	#pragma warning disable 0169
			static Delegate GetCreateAppCall_Lcom_facebook_share_model_AppInviteContent_Handler ()
			{
				if (cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_ == null)
					cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Lcom_facebook_share_model_AppInviteContent_);
				return cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
			}

			/// <summary>
			/// Wraps the content argument, calls the managed CreateAppCall, and returns its result
			/// as a fresh local JNI reference.
			/// </summary>
			static IntPtr n_CreateAppCall_Lcom_facebook_share_model_AppInviteContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Share.Model.AppInviteContent p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.AppInviteContent> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the createAppCall signature that takes java.lang.Object.
			/// </summary>
			static Delegate cb_createAppCall_Ljava_lang_Object_;
	#pragma warning disable 0169
			static Delegate GetCreateAppCall_Ljava_lang_Object_Handler ()
			{
				if (cb_createAppCall_Ljava_lang_Object_ == null)
					cb_createAppCall_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Ljava_lang_Object_);
				return cb_createAppCall_Ljava_lang_Object_;
			}

			/// <summary>
			/// Same flow as the typed variant, except that the argument is wrapped as a plain
			/// Java.Lang.Object.
			/// </summary>
			static IntPtr n_CreateAppCall_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Per-class method-ID slots for the four NativeHandler methods, kept separate from
			/// WebFallbackHandler's fields of the same names.
			/// </summary>
			static IntPtr id_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
			static IntPtr id_canShow_Ljava_lang_Object_Z;
			static IntPtr id_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
			static IntPtr id_createAppCall_Ljava_lang_Object_;
		}

		/// <summary>
		/// Result wraps the Java result object that the dialog reports.
		/// </summary>
		[Register ("com/facebook/share/widget/AppInviteDialog$Result", DoNotGenerateAcw=true)]
		public sealed class Result : global::Java.Lang.Object {

			/// <summary>
			/// Cached handle of the nested Result Java class, separate from the handle cached by
			/// the outer class.
			/// </summary>
			internal static   new IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/widget/AppInviteDialog$Result", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Result); }
			}

			/// <summary>
			/// The constructor is internal, so managed code outside this assembly cannot create a
			/// Result; instances come from wrapping existing Java objects.
			/// </summary>
			internal Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_ctor_Landroid_os_Bundle_;
			static IntPtr id_getData;
			/// <summary>
			/// Because Result is sealed, no managed subclass can exist, so the getter always makes
			/// a plain virtual call with no ThresholdType check.
			/// </summary>
			public unsafe global::Android.OS.Bundle Data {
				[Register ("getData", "()Landroid/os/Bundle;", "GetGetDataHandler")] get {
					if (id_getData == IntPtr.Zero)
						id_getData = JNIEnv.GetMethodID (class_ref, "getData", "()Landroid/os/Bundle;");
					try {
						// Wraps the returned Bundle reference with TransferLocalRef, so the Bundle
						// wrapper owns the local reference from the call.
						return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (JNIEnv.CallObjectMethod  (Handle, id_getData), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

		}

		[Register ("com/facebook/share/widget/AppInviteDialog$WebFallbackHandler", DoNotGenerateAcw=true)]
		public partial class WebFallbackHandler : global::Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler {

			/// <summary>
			/// Cached handle for the WebFallbackHandler Java class, filled on first use of
			/// class_ref.
			/// </summary>
			internal static   new IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/widget/AppInviteDialog$WebFallbackHandler", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (WebFallbackHandler); }
			}

			/// <summary>
			/// Wraps an existing Java WebFallbackHandler; the runtime passes the reference and its
			/// ownership mode.
			/// </summary>
			protected WebFallbackHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// WebFallbackHandler mirrors NativeHandler's four callback paths, but each one
			/// resolves its this reference as a WebFallbackHandler.
			/// </summary>
			static Delegate cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
	#pragma warning disable 0169
			static Delegate GetCanShow_Lcom_facebook_share_model_AppInviteContent_ZHandler ()
			{
				if (cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z == null)
					cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Lcom_facebook_share_model_AppInviteContent_Z);
				return cb_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
			}

			/// <summary>
			/// Converts the content handle and passes the boolean through before calling the
			/// managed CanShow of this handler.
			/// </summary>
			static bool n_CanShow_Lcom_facebook_share_model_AppInviteContent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Share.Model.AppInviteContent p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.AppInviteContent> (native_p0, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.CanShow (p0, p1);
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the Object-typed canShow signature on WebFallbackHandler.
			/// </summary>
			static Delegate cb_canShow_Ljava_lang_Object_Z;
	#pragma warning disable 0169
			static Delegate GetCanShow_Ljava_lang_Object_ZHandler ()
			{
				if (cb_canShow_Ljava_lang_Object_Z == null)
					cb_canShow_Ljava_lang_Object_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Ljava_lang_Object_Z);
				return cb_canShow_Ljava_lang_Object_Z;
			}

			/// <summary>
			/// Routes Object-typed canShow calls to the managed overload that takes a
			/// Java.Lang.Object.
			/// </summary>
			static bool n_CanShow_Ljava_lang_Object_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.CanShow (p0, p1);
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the AppInviteContent-typed createAppCall on WebFallbackHandler.
			/// </summary>
			static Delegate cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
	#pragma warning disable 0169
			static Delegate GetCreateAppCall_Lcom_facebook_share_model_AppInviteContent_Handler ()
			{
				if (cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_ == null)
					cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Lcom_facebook_share_model_AppInviteContent_);
				return cb_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
			}

			/// <summary>
			/// Calls the managed CreateAppCall with the wrapped content and hands the returned
			/// object back to Java as a local reference.
			/// </summary>
			static IntPtr n_CreateAppCall_Lcom_facebook_share_model_AppInviteContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.Share.Model.AppInviteContent p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.AppInviteContent> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Delegate for the Object-typed createAppCall on WebFallbackHandler.
			/// </summary>
			static Delegate cb_createAppCall_Ljava_lang_Object_;
	#pragma warning disable 0169
			static Delegate GetCreateAppCall_Ljava_lang_Object_Handler ()
			{
				if (cb_createAppCall_Ljava_lang_Object_ == null)
					cb_createAppCall_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Ljava_lang_Object_);
				return cb_createAppCall_Ljava_lang_Object_;
			}

			/// <summary>
			/// Wraps the argument as Java.Lang.Object, calls the matching managed overload, and
			/// returns a new local reference to its result.
			/// </summary>
			static IntPtr n_CreateAppCall_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Widget.AppInviteDialog.WebFallbackHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
				return __ret;
			}
	#pragma warning restore 0169

			/// <summary>
			/// Method-ID slots belonging to WebFallbackHandler alone; they do not share storage
			/// with NativeHandler's fields of the same names.
			/// </summary>
			static IntPtr id_canShow_Lcom_facebook_share_model_AppInviteContent_Z;
			static IntPtr id_canShow_Ljava_lang_Object_Z;
			static IntPtr id_createAppCall_Lcom_facebook_share_model_AppInviteContent_;
			static IntPtr id_createAppCall_Ljava_lang_Object_;
		}
	}
}
#pragma warning restore 1591
