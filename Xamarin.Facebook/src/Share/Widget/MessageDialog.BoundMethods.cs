/*
 * Calls into the Java MessageDialog and its NativeHandler through JNI. Each method looks up its
 * Java method ID by name and signature on first use and caches it in a field. It then packs its
 * arguments into a stack-allocated JValue array and invokes the Java method on this object's
 * Handle. The NativeHandler methods use a virtual call when the object is exactly the bound type,
 * and a nonvirtual call on ThresholdClass when it is a managed subclass. Object results come back
 * as managed peers that take over the returned local reference.
 */
using System;
using Android.Runtime;
using Xamarin.Facebook.Internal;

namespace Xamarin.Facebook.Share.Widget
{
  // The bound methods whose JNI callbacks and method ID fields are in MessageDialog.cs.
  public sealed partial class MessageDialog
  {
    [Register ("registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V", "")]
    protected override unsafe void RegisterCallbackImpl (CallbackManagerImpl callbackManager, IFacebookCallback callback)
    {
      // IntPtr.Zero marks an ID not yet looked up, so the JNI lookup by name and signature runs
      // only until the field is filled.
      if (id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
        id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallbackImpl", "(Lcom/facebook/internal/CallbackManagerImpl;Lcom/facebook/FacebookCallback;)V");
      // The array lives on the stack only for this call, and its order must match the JNI
      // signature: callback manager first, then callback.
      JValue* __args = stackalloc JValue [2];
      __args [0] = new JValue (callbackManager);
      __args [1] = new JValue (callback);
      // This is always a virtual call, with no ThresholdType check, unlike the NativeHandler
      // methods below.
      JNIEnv.CallVoidMethod (Handle, id_registerCallbackImpl_Lcom_facebook_internal_CallbackManagerImpl_Lcom_facebook_FacebookCallback_, __args);
    }

    /// <summary>
    /// Sharer's setter: MessageDialog binds only the getter, so the interface property reads
    /// through it and sets through setShouldFailOnDataError.
    /// </summary>
    bool ISharer.ShouldFailOnDataError {
      // Reads go through the class's own ShouldFailOnDataError property, and only writes use the
      // JNI setter below.
      get { return ShouldFailOnDataError; }
      [Register ("setShouldFailOnDataError", "(Z)V", "GetSetShouldFailOnDataError_ZHandler")]
      set {
        if (id_setShouldFailOnDataError_Z == IntPtr.Zero)
          id_setShouldFailOnDataError_Z = JNIEnv.GetMethodID (class_ref, "setShouldFailOnDataError", "(Z)V");
        // The bool crosses as a JNI boolean, matching the (Z) in the signature.
        JNIEnv.CallVoidMethod (Handle, id_setShouldFailOnDataError_Z, new JValue (value));
      }
    }

    public partial class NativeHandler
    {
      [Register ("canShow", "(Lcom/facebook/share/model/ShareContent;Z)Z", "GetCanShow_Lcom_facebook_share_model_ShareContent_ZHandler")]
      public virtual unsafe bool CanShow (Xamarin.Facebook.Share.Model.ShareContent p0, bool p1)
      {
        if (id_canShow_Lcom_facebook_share_model_ShareContent_Z == IntPtr.Zero)
          id_canShow_Lcom_facebook_share_model_ShareContent_Z = JNIEnv.GetMethodID (class_ref, "canShow", "(Lcom/facebook/share/model/ShareContent;Z)Z");
        // Slot 0 is the share content and slot 1 the flag, in signature order.
        JValue* __args = stackalloc JValue [2];
        __args [0] = new JValue (p0);
        __args [1] = new JValue (p1);
        // For the exact bound type, plain virtual dispatch is used. For a managed subclass, the
        // nonvirtual call on ThresholdClass runs that class's own canShow, so an override that
        // calls base doesn't end up dispatching back into itself.
        if (GetType () == ThresholdType)
          return JNIEnv.CallBooleanMethod (Handle, id_canShow_Lcom_facebook_share_model_ShareContent_Z, __args);
        else
          return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShow", "(Lcom/facebook/share/model/ShareContent;Z)Z"), __args);
      }

      [Register ("createAppCall", "(Lcom/facebook/share/model/ShareContent;)Lcom/facebook/internal/AppCall;", "GetCreateAppCall_Lcom_facebook_share_model_ShareContent_Handler")]
      public virtual unsafe global::Xamarin.Facebook.Internal.AppCall CreateAppCall (Xamarin.Facebook.Share.Model.ShareContent p0)
      {
        if (id_createAppCall_Lcom_facebook_share_model_ShareContent_ == IntPtr.Zero)
          id_createAppCall_Lcom_facebook_share_model_ShareContent_ = JNIEnv.GetMethodID (class_ref, "createAppCall", "(Lcom/facebook/share/model/ShareContent;)Lcom/facebook/internal/AppCall;");
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (p0);
        // TransferLocalRef gives the wrapper ownership of the returned local reference, so nothing
        // here deletes it.
        if (GetType () == ThresholdType)
          return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallObjectMethod (Handle, id_createAppCall_Lcom_facebook_share_model_ShareContent_, __args), JniHandleOwnership.TransferLocalRef);
        else
          return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createAppCall", "(Lcom/facebook/share/model/ShareContent;)Lcom/facebook/internal/AppCall;"), __args), JniHandleOwnership.TransferLocalRef);
      }

      /// <summary>
      /// This overrides the base's Object-typed canShow and calls Java through the Object signature
      /// directly, not through the ShareContent overload above.
      /// </summary>
      [Register ("canShow", "(Ljava/lang/Object;Z)Z", "GetCanShow_Ljava_lang_Object_ZHandler")]
      public override unsafe bool CanShow (global::Java.Lang.Object p0, bool p1)
      {
        if (id_canShow_Ljava_lang_Object_Z == IntPtr.Zero)
          id_canShow_Ljava_lang_Object_Z = JNIEnv.GetMethodID (class_ref, "canShow", "(Ljava/lang/Object;Z)Z");
        JValue* __args = stackalloc JValue [2];
        __args [0] = new JValue (p0);
        __args [1] = new JValue (p1);
        if (GetType () == ThresholdType)
          return JNIEnv.CallBooleanMethod (Handle, id_canShow_Ljava_lang_Object_Z, __args);
        else
          return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShow", "(Ljava/lang/Object;Z)Z"), __args);
      }

      /// <summary>
      /// Like the ShareContent overload, but it is resolved through the Object-typed Java
      /// signature; the result's local reference passes to the wrapper the same way.
      /// </summary>
      [Register ("createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;", "GetCreateAppCall_Ljava_lang_Object_Handler")]
      public override unsafe global::Xamarin.Facebook.Internal.AppCall CreateAppCall (global::Java.Lang.Object p0)
      {
        if (id_createAppCall_Ljava_lang_Object_ == IntPtr.Zero)
          id_createAppCall_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;");
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (p0);
        if (GetType () == ThresholdType)
          return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallObjectMethod (Handle, id_createAppCall_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
        else
          return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.AppCall> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createAppCall", "(Ljava/lang/Object;)Lcom/facebook/internal/AppCall;"), __args), JniHandleOwnership.TransferLocalRef);
      }
    }
  }
}
