/*
 * Forwards two tooltip setters to the Java popup over JNI. Each caches its method ID on first use,
 * puts its single argument in a stack-allocated JValue array, then calls the Java method. The call
 * is virtual for an exact ToolTipPopup and non-virtual for a managed subclass.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login.Widget {
	// The setters whose JNI callbacks and method ID fields are in Login_Widget_ToolTipPopup.cs.
	public partial class ToolTipPopup {

		[Register ("setNuxDisplayTime", "(J)V", "GetSetNuxDisplayTime_JHandler")]
		public virtual unsafe void SetNuxDisplayTime (long displayTime)
		{
			// A zero field means the ID has not been looked up yet; once it is stored it is
			// reused, since a JNI method ID stays valid while the class is loaded.
			if (id_setNuxDisplayTime_J == IntPtr.Zero)
				id_setNuxDisplayTime_J = JNIEnv.GetMethodID (class_ref, "setNuxDisplayTime", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (displayTime);
			// For a managed subclass, a virtual call could dispatch back into its override and
			// recurse, so the else branch calls the bound implementation directly, looking up that
			// ID on every call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setNuxDisplayTime_J, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setNuxDisplayTime", "(J)V"), __args);
		}

		[Register ("setStyle", "(Lcom/facebook/login/widget/ToolTipPopup$Style;)V", "GetSetStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_Handler")]
		public virtual unsafe void SetStyle (global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style mStyle)
		{
			// Cached separately from the setNuxDisplayTime ID, because each JNI signature needs
			// its own ID.
			if (id_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_ == IntPtr.Zero)
				id_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_ = JNIEnv.GetMethodID (class_ref, "setStyle", "(Lcom/facebook/login/widget/ToolTipPopup$Style;)V");
			JValue* __args = stackalloc JValue [1];
			// Style is a bound Java object, so it is passed by its existing handle and nothing
			// temporary has to be released afterwards.
			__args [0] = new JValue (mStyle);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStyle", "(Lcom/facebook/login/widget/ToolTipPopup$Style;)V"), __args);
		}
	}
}
