/*
 * Binds the Java class com/facebook/share/widget/MessageDialog and its nested NativeHandler class
 * to managed wrappers through JNI. Calls from managed code into Java look up a JNI method ID on
 * first use and cache it in a static field. They then invoke the Java method on the wrapped
 * instance's Handle and wrap any reference it returns. Calls from Java run the other way: Java
 * enters the static n_ methods of NativeHandler, which find managed wrappers for the receiver and
 * argument handles and forward to the managed CanShow or CreateAppCall. The class handles, method
 * IDs and delegates are shared static state, filled lazily and then reused by every instance.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;
using Xamarin.Facebook.Internal;
using Xamarin.Facebook.Share.Model;
namespace Xamarin.Facebook.Share.Widget
{
  [Register("com/facebook/share/widget/MessageDialog", DoNotGenerateAcw=true)]
  public sealed partial class MessageDialog : FacebookDialogBase, ISharer
  {
    /// <summary>
    /// Class reference filled in by JNIEnv.FindClass through class_ref the first time it is needed,
    /// then reused.
    /// </summary>
    internal static IntPtr java_class_handle;
    /// <summary>
    /// Each id_ field holds a JNI method ID and stays IntPtr.Zero until its member first looks it
    /// up.
    /// </summary>
    static IntPtr id_ctor_Landroid_app_Activity_;
    static IntPtr id_ctor_Landroid_support_v4_app_Fragment_;
    static IntPtr id_ctor_Landroid_app_Fragment_;
    static IntPtr id_getOrderedModeHandlers;
    static IntPtr id_getShouldFailOnDataError;
    static IntPtr id_setShouldFailOnDataError_Z;
    static IntPtr id_canShow_Ljava_lang_Class_;
    static IntPtr id_createBaseAppCall;
    static IntPtr id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_;
    static IntPtr id_show_Landroid_app_Activity_Lcom_facebook_share_model_ShareContent_;
    static IntPtr id_show_Landroid_app_Fragment_Lcom_facebook_share_model_ShareContent_;
    static IntPtr id_show_Landroid_support_v4_app_Fragment_Lcom_facebook_share_model_ShareContent_;

    [Register("com/facebook/share/widget/MessageDialog$NativeHandler", DoNotGenerateAcw=true)]
    public partial class NativeHandler : FacebookDialogBase.ModeHandler
    {
      internal static IntPtr java_class_handle;
      /// <summary>
      /// Each cb_ field caches the delegate built by its Get...Handler method, so that delegate is
      /// created at most once per process.
      /// </summary>
      static Delegate cb_canShow_Lcom_facebook_share_model_ShareContent_Z;
      static IntPtr id_canShow_Lcom_facebook_share_model_ShareContent_Z;
      static Delegate cb_canShow_Ljava_lang_Object_Z;
      static IntPtr id_canShow_Ljava_lang_Object_Z;
      static Delegate cb_createAppCall_Lcom_facebook_share_model_ShareContent_;
      static IntPtr id_createAppCall_Lcom_facebook_share_model_ShareContent_;
      static Delegate cb_createAppCall_Ljava_lang_Object_;
      static IntPtr id_createAppCall_Ljava_lang_Object_;
      /// <summary>
      /// Resolves the nested Java class by its binary name, with $ separating outer and inner
      /// class, and stores the result in java_class_handle.
      /// </summary>
      internal static new IntPtr class_ref {
        get {
          return JNIEnv.FindClass ("com/facebook/share/widget/MessageDialog$NativeHandler", ref java_class_handle);
        }
      }
      /// <summary>
      /// ThresholdClass and ThresholdType report to the base wrapper which Java class and managed
      /// type this binding stands for.
      /// </summary>
      protected override IntPtr ThresholdClass {
        get { return class_ref; }
      }
      protected override Type ThresholdType {
        get { return typeof (MessageDialog.NativeHandler); }
      }
      /// <summary>
      /// Wraps an existing Java object; transfer says whether the new wrapper takes over the given
      /// JNI reference.
      /// </summary>
      protected NativeHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}
      /// <summary>
      /// The delegate's shape (env, this, content, flag) returning bool matches the parameters that
      /// n_CanShow receives from Java.
      /// </summary>
      static Delegate GetCanShow_Lcom_facebook_share_model_ShareContent_ZHandler ()
      {
        if (cb_canShow_Lcom_facebook_share_model_ShareContent_Z == null)
          cb_canShow_Lcom_facebook_share_model_ShareContent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Lcom_facebook_share_model_ShareContent_Z);
        return cb_canShow_Lcom_facebook_share_model_ShareContent_Z;
      }


      /// <summary>
      /// The receiver and argument handles still belong to the Java caller's frame, hence
      /// DoNotTransfer, and the call is routed to the CanShow overload that takes ShareContent.
      /// </summary>
      static bool n_CanShow_Lcom_facebook_share_model_ShareContent_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
      {
        MessageDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<MessageDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        Xamarin.Facebook.Share.Model.ShareContent p0 = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.ShareContent> (native_p0, JniHandleOwnership.DoNotTransfer);
        bool __ret = __this.CanShow (p0, p1);
        return __ret;
      }


      static Delegate GetCanShow_Ljava_lang_Object_ZHandler ()
      {
        if (cb_canShow_Ljava_lang_Object_Z == null)
          cb_canShow_Ljava_lang_Object_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_CanShow_Ljava_lang_Object_Z);
        return cb_canShow_Ljava_lang_Object_Z;
      }


      /// <summary>
      /// Same path as the ShareContent variant, but the argument is wrapped as a plain
      /// Java.Lang.Object, so the object-taking CanShow overload is chosen.
      /// </summary>
      static bool n_CanShow_Ljava_lang_Object_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
      {
        MessageDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<MessageDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
        bool __ret = __this.CanShow (p0, p1);
        return __ret;
      }


      static Delegate GetCreateAppCall_Lcom_facebook_share_model_ShareContent_Handler ()
      {
        if (cb_createAppCall_Lcom_facebook_share_model_ShareContent_ == null)
          cb_createAppCall_Lcom_facebook_share_model_ShareContent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Lcom_facebook_share_model_ShareContent_);
        return cb_createAppCall_Lcom_facebook_share_model_ShareContent_;
      }


      /// <summary>
      /// JNIEnv.ToLocalJniHandle turns the managed AppCall result into a local reference that is
      /// handed back to Java as the return value.
      /// </summary>
      static IntPtr n_CreateAppCall_Lcom_facebook_share_model_ShareContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
      {
        MessageDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<MessageDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        Xamarin.Facebook.Share.Model.ShareContent p0 = global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.ShareContent> (native_p0, JniHandleOwnership.DoNotTransfer);
        IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
        return __ret;
      }


      static Delegate GetCreateAppCall_Ljava_lang_Object_Handler ()
      {
        if (cb_createAppCall_Ljava_lang_Object_ == null)
          cb_createAppCall_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateAppCall_Ljava_lang_Object_);
        return cb_createAppCall_Ljava_lang_Object_;
      }


      /// <summary>
      /// Object-typed counterpart of the handler above, forwarding to the CreateAppCall overload
      /// that takes Java.Lang.Object.
      /// </summary>
      static IntPtr n_CreateAppCall_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
      {
        MessageDialog.NativeHandler __this = global::Java.Lang.Object.GetObject<MessageDialog.NativeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
        IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAppCall (p0));
        return __ret;
      }
    }

    /// <summary>
    /// Resolves and caches MessageDialog's Java class; every method ID below is looked up against
    /// this class.
    /// </summary>
    internal static new IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/facebook/share/widget/MessageDialog", ref java_class_handle);
      }
    }
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }
    protected override Type ThresholdType {
      get { return typeof (MessageDialog); }
    }


    /// <summary>
    /// Used when a Java MessageDialog reaches managed code and needs a wrapper.
    /// </summary>
    internal MessageDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}


    /// <summary>
    /// Calls Java getOrderedModeHandlers and wraps the returned java.util.List as an IList of
    /// ModeHandler, with TransferLocalRef handing the local reference to the wrapper.
    /// </summary>
    protected override IList<FacebookDialogBase.ModeHandler> OrderedModeHandlers {
      [Register ("getOrderedModeHandlers", "()Ljava/util/List;", "GetGetOrderedModeHandlersHandler")]
      get {
        if (id_getOrderedModeHandlers == IntPtr.Zero)
          id_getOrderedModeHandlers = JNIEnv.GetMethodID (class_ref, "getOrderedModeHandlers", "()Ljava/util/List;");
        try {
          return global::Android.Runtime.JavaList<Xamarin.Facebook.Internal.FacebookDialogBase.ModeHandler>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getOrderedModeHandlers), JniHandleOwnership.TransferLocalRef);
        } finally {
        }
      }
    }

    /// <summary>
    /// Read-only here: every get makes a fresh Java call, so the value reflects the Java object's
    /// current state.
    /// </summary>
    public bool ShouldFailOnDataError {
      [Register ("getShouldFailOnDataError", "()Z", "GetGetShouldFailOnDataErrorHandler")]
      get {
        if (id_getShouldFailOnDataError == IntPtr.Zero)
          id_getShouldFailOnDataError = JNIEnv.GetMethodID (class_ref, "getShouldFailOnDataError", "()Z");
        try {
          return JNIEnv.CallBooleanMethod (Handle, id_getShouldFailOnDataError);
        } finally {
        }
      }
    }

    /// <summary>
    /// Calls Java createBaseAppCall on this instance and wraps the AppCall it returns, taking
    /// ownership of the local reference.
    /// </summary>
    [Register ("createBaseAppCall", "()Lcom/facebook/internal/AppCall;", "")]
    protected override AppCall CreateBaseAppCall ()
    {
      if (id_createBaseAppCall == IntPtr.Zero)
        id_createBaseAppCall = JNIEnv.GetMethodID (class_ref, "createBaseAppCall", "()Lcom/facebook/internal/AppCall;");
      try {
        return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallObjectMethod (Handle, id_createBaseAppCall), JniHandleOwnership.TransferLocalRef);
      } finally {
      }
    }
  }
}
