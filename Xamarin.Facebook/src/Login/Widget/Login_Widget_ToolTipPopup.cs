/*
 * Exposes the Java ToolTipPopup class to managed code through JNI. Managed calls to Show and
 * Dismiss look up and cache a Java method ID, then invoke the Java method on the wrapped Handle.
 * In the other direction, each static Get...Handler builds and caches a delegate to an n_ method.
 * Java calls that n_ method when a managed subclass overrides the method, and the n_ method finds
 * the managed wrapper and forwards the call. ThresholdClass and ThresholdType tell Show and
 * Dismiss whether the instance is exactly this type or a managed subclass.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup']"
	[Register ("com/facebook/login/widget/ToolTipPopup", DoNotGenerateAcw=true)]
	public partial class ToolTipPopup : global::Java.Lang.Object {

		/// <summary>
		/// Wraps an existing Java object, and transfer decides whether this wrapper takes ownership
		/// of the JNI reference passed in.
		/// </summary>
		protected ToolTipPopup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class on first use and stores its handle in java_class_handle, so
		/// later reads return the cached handle instead of searching again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/login/widget/ToolTipPopup", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ToolTipPopup); }
		}

		/// <summary>
		/// Holds the Java-to-managed callback for dismiss in a static field, so it is built once
		/// and is not collected while Java can still call it.
		/// </summary>
		static Delegate cb_dismiss;
#pragma warning disable 0169
		static Delegate GetDismissHandler ()
		{
			if (cb_dismiss == null)
				cb_dismiss = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Dismiss);
			return cb_dismiss;
		}

		/// <summary>
		/// Entry point for Java calls to dismiss on an object whose managed type overrides Dismiss.
		/// DoNotTransfer leaves ownership of native__this with the JNI caller, and the call is
		/// dispatched virtually so the override runs.
		/// </summary>
		static void n_Dismiss (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.Widget.ToolTipPopup __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Dismiss ();
		}
#pragma warning restore 0169

		static IntPtr id_dismiss;
		[Register ("dismiss", "()V", "GetDismissHandler")]
		public virtual void Dismiss ()
		{
			if (id_dismiss == IntPtr.Zero)
				id_dismiss = JNIEnv.GetMethodID (class_ref, "dismiss", "()V");

			try {
				// If the instance is exactly ToolTipPopup, a plain virtual call is enough. For a
				// managed subclass, the Java implementation is called non-virtually, because a
				// virtual call would route back through n_Dismiss into the managed override and
				// recurse.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_dismiss);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dismiss", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Compile-time copy of the Java constant, so reading it needs no JNI call.
		/// </summary>
		[Register ("DEFAULT_POPUP_DISPLAY_TIME")]
		public const long DefaultPopupDisplayTime = (long) 6000;

		static IntPtr id_ctor_Ljava_lang_String_Landroid_view_View_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup']/method[@name='setNuxDisplayTime' and count(parameter)=1 and parameter[1][@type='long']]"
		static Delegate cb_setNuxDisplayTime_J;
#pragma warning disable 0169
		static Delegate GetSetNuxDisplayTime_JHandler ()
		{
			if (cb_setNuxDisplayTime_J == null)
				cb_setNuxDisplayTime_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetNuxDisplayTime_J);
			return cb_setNuxDisplayTime_J;
		}

		static void n_SetNuxDisplayTime_J (IntPtr jnienv, IntPtr native__this, long displayTime)
		{
			global::Xamarin.Facebook.Login.Widget.ToolTipPopup __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetNuxDisplayTime (displayTime);
		}
#pragma warning restore 0169

		static IntPtr id_setNuxDisplayTime_J;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup']/method[@name='setStyle' and count(parameter)=1 and parameter[1][@type='com.facebook.login.widget.ToolTipPopup.Style']]"
		static Delegate cb_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_;
#pragma warning disable 0169
		static Delegate GetSetStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_Handler ()
		{
			if (cb_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_ == null)
				cb_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_);
			return cb_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_;
		}

		/// <summary>
		/// Both handles are borrowed from the JNI caller, so neither wrapper takes ownership. The
		/// style handle is turned into a Style wrapper before SetStyle is called.
		/// </summary>
		static void n_SetStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mStyle)
		{
			global::Xamarin.Facebook.Login.Widget.ToolTipPopup __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style mStyle = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style> (native_mStyle, JniHandleOwnership.DoNotTransfer);
			__this.SetStyle (mStyle);
		}
#pragma warning restore 0169

		static IntPtr id_setStyle_Lcom_facebook_login_widget_ToolTipPopup_Style_;

		static Delegate cb_show;
#pragma warning disable 0169
		static Delegate GetShowHandler ()
		{
			if (cb_show == null)
				cb_show = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Show);
			return cb_show;
		}

		static void n_Show (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.Widget.ToolTipPopup __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Show ();
		}
#pragma warning restore 0169

		static IntPtr id_show;
		[Register ("show", "()V", "GetShowHandler")]
		public virtual void Show ()
		{
			if (id_show == IntPtr.Zero)
				id_show = JNIEnv.GetMethodID (class_ref, "show", "()V");

			try {
				// Same dispatch rule as Dismiss: the non-virtual path stops a managed override of
				// Show that calls the base from recursing through n_Show.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_show);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "show", "()V"));
			} finally {
			}
		}
		
	}
}
