/*
 * Managed binding for the Java com/facebook/share/widget/ShareButton view, built the same way as
 * SendButton but bound to its own Java class. Both overridden properties cache a JNI method ID on
 * first access and then invoke the Java getter on this instance. The dialog getter wraps the
 * returned FacebookDialogBase and takes over its local reference.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Xamarin.Facebook.Share.Widget
{
    [Android.Runtime.Register("com/facebook/share/widget/ShareButton", DoNotGenerateAcw=true)]
    public sealed class ShareButton : ShareButtonBase
    {
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        static IntPtr id_ctor_Landroid_content_Context_;
        static IntPtr id_getDefaultRequestCode;
        static IntPtr id_getDialog;

        /// <summary>
        /// Looks up ShareButton's Java class the first time it is needed and keeps the handle in
        /// java_class_handle.
        /// </summary>
        internal static new IntPtr class_ref {
          get {
        	return JNIEnv.FindClass ("com/facebook/share/widget/ShareButton", ref java_class_handle);
          }
        }
		protected override IntPtr ThresholdClass {
		  get { return class_ref; }
		}
		
	    protected override Type ThresholdType {
		  get { return typeof (ShareButton); }
		}
        internal ShareButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}
        
	    /// <summary>
	    /// The value comes from the Java getDefaultRequestCode on each read and is not stored on
	    /// the managed side.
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
		
	    /// <summary>
	    /// Each read calls Java getDialog, so the wrapper returned reflects what the Java button
	    /// holds at that moment.
	    /// </summary>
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
