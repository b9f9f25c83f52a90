/*
 * Binds the Java PopupContentView, a FrameLayout nested in ToolTipPopup, and exposes its
 * ShowTopArrow and ShowBottomArrow methods. Managed calls go out through cached JNI method IDs on
 * the wrapped Handle. The n_ callbacks let Java reach managed subclasses that override either
 * method. As in the outer class, ThresholdType and ThresholdClass decide between a virtual call
 * and a non-virtual call to the Java implementation.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login.Widget {
	public partial class ToolTipPopup {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.PopupContentView']"
		[Register ("com/facebook/login/widget/ToolTipPopup$PopupContentView", DoNotGenerateAcw=true)]
		public partial class PopupContentView : global::Android.Widget.FrameLayout {

			/// <summary>
			/// Builds a wrapper around an existing Java view, and transfer says whether the wrapper
			/// owns the incoming reference.
			/// </summary>
			protected PopupContentView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal static IntPtr java_class_handle;
			/// <summary>
			/// Caches the handle of the nested Java class separately from the outer ToolTipPopup
			/// handle, since this class_ref hides the outer one inside PopupContentView.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/login/widget/ToolTipPopup$PopupContentView", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (PopupContentView); }
			}

			static IntPtr id_ctor_Lcom_facebook_login_widget_ToolTipPopup_Landroid_content_Context_;

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.PopupContentView']/method[@name='showBottomArrow' and count(parameter)=0]"
			static Delegate cb_showBottomArrow;
#pragma warning disable 0169
			static Delegate GetShowBottomArrowHandler ()
			{
				if (cb_showBottomArrow == null)
					cb_showBottomArrow = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowBottomArrow);
				return cb_showBottomArrow;
			}

			/// <summary>
			/// Called from Java when a managed subclass overrides ShowBottomArrow. The borrowed
			/// handle is wrapped without taking ownership, and the call is dispatched virtually to
			/// the override.
			/// </summary>
			static void n_ShowBottomArrow (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Login.Widget.ToolTipPopup.PopupContentView __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup.PopupContentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.ShowBottomArrow ();
			}
#pragma warning restore 0169

			static IntPtr id_showBottomArrow;
			[Register ("showBottomArrow", "()V", "GetShowBottomArrowHandler")]
			public virtual void ShowBottomArrow ()
			{
				if (id_showBottomArrow == IntPtr.Zero)
					id_showBottomArrow = JNIEnv.GetMethodID (class_ref, "showBottomArrow", "()V");

				try {
					// For a managed subclass, calling the Java method non-virtually runs the Java
					// implementation directly. A virtual call would come back through
					// n_ShowBottomArrow into the override and loop.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_showBottomArrow);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showBottomArrow", "()V"));
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.PopupContentView']/method[@name='showTopArrow' and count(parameter)=0]"
			static Delegate cb_showTopArrow;
#pragma warning disable 0169
			static Delegate GetShowTopArrowHandler ()
			{
				if (cb_showTopArrow == null)
					cb_showTopArrow = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowTopArrow);
				return cb_showTopArrow;
			}

			static void n_ShowTopArrow (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Login.Widget.ToolTipPopup.PopupContentView __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup.PopupContentView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.ShowTopArrow ();
			}
#pragma warning restore 0169

			static IntPtr id_showTopArrow;
			[Register ("showTopArrow", "()V", "GetShowTopArrowHandler")]
			public virtual void ShowTopArrow ()
			{
				if (id_showTopArrow == IntPtr.Zero)
					id_showTopArrow = JNIEnv.GetMethodID (class_ref, "showTopArrow", "()V");

				try {
					// Same rule as ShowBottomArrow, which keeps a managed override of ShowTopArrow
					// from re-entering itself through n_ShowTopArrow.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_showTopArrow);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showTopArrow", "()V"));
				} finally {
				}
			}
			
		}
	}
}
