/*
 * Managed binding for the Java com/facebook/share/widget/SendButton view, a sealed ShareButtonBase
 * whose two overridden properties forward to Java getters. Each getter looks up its JNI method ID
 * once, caches it in a static field, and then calls the method on the wrapped instance's Handle.
 * The returned dialog reference is wrapped with TransferLocalRef, so the wrapper becomes its
 * owner.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Xamarin.Facebook.Internal;

namespace Xamarin.Facebook.Share.Widget
{
  [Android.Runtime.Register("com/facebook/share/widget/SendButton", DoNotGenerateAcw=true)]
  public sealed class SendButton : ShareButtonBase
  {
    internal static IntPtr java_class_handle;
    static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
    static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
    static IntPtr id_ctor_Landroid_content_Context_;
    static IntPtr id_getDefaultRequestCode;
    static IntPtr id_getDialog;

    /// <summary>
    /// Resolves SendButton's Java class once and reuses it for the method ID lookups below.
    /// </summary>
    internal static new IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/facebook/share/widget/SendButton", ref java_class_handle);
      }
    }
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }
    protected override Type ThresholdType {
      get { return typeof (SendButton); }
    }
    /// <summary>
    /// Wraps a Java SendButton that already exists.
    /// </summary>
    internal SendButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}
        
    /// <summary>
    /// Returns whatever int Java getDefaultRequestCode gives; the managed side fixes no value of
    /// its own.
    /// </summary>
    protected override int DefaultRequestCode {
      [Register ("getDefaultRequestCode", "()I", "GetGetDefaultRequestCodeHandler")]
      get {
        if (id_getDefaultRequestCode == IntPtr.Zero)
	  id_getDefaultRequestCode = JNIEnv.GetMethodID (class_ref, "getDefaultRequestCode", "()I");
        try {
          return JNIEnv.CallIntMethod (Handle, id_getDefaultRequestCode);
        } finally {
        }
      }
    }

		
    protected override Xamarin.Facebook.Internal.FacebookDialogBase Dialog {
      [Register ("getDialog", "()Lcom/facebook/internal/FacebookDialogBase;", "GetGetDialogHandler")]
      get {
        if (id_getDialog == IntPtr.Zero)
	  id_getDialog = JNIEnv.GetMethodID (class_ref, "getDialog", "()Lcom/facebook/internal/FacebookDialogBase;");
        try {
          return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.FacebookDialogBase> (JNIEnv.CallObjectMethod (Handle, id_getDialog), JniHandleOwnership.TransferLocalRef);
        } finally {
        }
      }
    }
  }
}
