/*
 * Wraps a Java device login button so C# can read and set its redirect Uri through JNI. The
 * DeviceRedirectUri property caches the method IDs of the Java getter and setter. The static
 * handler pairs let Java invoke those accessors on a managed subclass instance. class_ref hides
 * the base button's class reference with this class's own, so ThresholdClass and every method ID
 * lookup here target the device login button class.
 */
using System;
using Android.Runtime;
using System.Runtime;
using Android.Net;

namespace Xamarin.Facebook.Login.Widget
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='DeviceLoginButton']"
	[global::Android.Runtime.Register ("com/facebook/login/widget/DeviceLoginButton", DoNotGenerateAcw=true)]
	public partial class DeviceLoginButton : global::Xamarin.Facebook.Login.Widget.LoginButton
	{

		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		// <summary>Access the com.facebook.login.widget.DeviceLoginButton.getDeviceRedirectUri() method.</summary>
		public virtual unsafe global::Android.Net.Uri DeviceRedirectUri {
			[Register ("getDeviceRedirectUri", "()Landroid/net/Uri;", "GetGetDeviceRedirectUriHandler")]
			get {
				// Caches the getter's method ID. For a managed subclass, the nonvirtual call runs
				// the Java implementation instead of re-entering a managed override.
				if (id_getDeviceRedirectUri == IntPtr.Zero)
					id_getDeviceRedirectUri = JNIEnv.GetMethodID (class_ref, "getDeviceRedirectUri", "()Landroid/net/Uri;");
				try {

					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallObjectMethod  (Handle, id_getDeviceRedirectUri), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDeviceRedirectUri", "()Landroid/net/Uri;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setDeviceRedirectUri", "(Landroid/net/Uri;)V", "GetSetDeviceRedirectUri_Landroid_net_Uri_Handler")]
			set {
				if (id_setDeviceRedirectUri_Landroid_net_Uri_ == IntPtr.Zero)
					id_setDeviceRedirectUri_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setDeviceRedirectUri", "(Landroid/net/Uri;)V");
				// The single argument is placed in a one-element stack buffer, and new
				// JValue(value) carries the Uri's Java reference into the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The setter uses the same exact-type check as the getter, so an override of
				// setDeviceRedirectUri in a managed subclass is not called again from here.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setDeviceRedirectUri_Landroid_net_Uri_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDeviceRedirectUri", "(Landroid/net/Uri;)V"), __args);
			}
		}

		static IntPtr id_setDeviceRedirectUri_Landroid_net_Uri_;

		static Delegate cb_getDeviceRedirectUri;
#pragma warning disable 0169
		static Delegate GetGetDeviceRedirectUriHandler ()
		{
			if (cb_getDeviceRedirectUri == null)
				cb_getDeviceRedirectUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceRedirectUri);
			return cb_getDeviceRedirectUri;
		}

		static IntPtr n_GetDeviceRedirectUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.Widget.DeviceLoginButton __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.DeviceLoginButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeviceRedirectUri);
		}
#pragma warning restore 0169

		static Delegate cb_setDeviceRedirectUri_Landroid_net_Uri_;
#pragma warning disable 0169
		/// <summary>
		/// Builds, once, the delegate that Java uses to call the setter on a managed instance. It
		/// is an Action because setDeviceRedirectUri returns void.
		/// </summary>
		static Delegate GetSetDeviceRedirectUri_Landroid_net_Uri_Handler ()
		{
			if (cb_setDeviceRedirectUri_Landroid_net_Uri_ == null)
				cb_setDeviceRedirectUri_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDeviceRedirectUri_Landroid_net_Uri_);
			return cb_setDeviceRedirectUri_Landroid_net_Uri_;
		}

		static void n_SetDeviceRedirectUri_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Xamarin.Facebook.Login.Widget.DeviceLoginButton __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.DeviceLoginButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Uri is wrapped without taking ownership, because that reference belongs
			// to the Java caller.
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning through the property routes to the managed setter, which may be a subclass
			// override.
			__this.DeviceRedirectUri = p0;
		}
#pragma warning restore 0169

		internal static IntPtr java_class_handle;
		/// <summary>
		/// The new modifier hides LoginButton.class_ref, so members of this class resolve method
		/// IDs on DeviceLoginButton's Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/login/widget/DeviceLoginButton", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DeviceLoginButton); }
		}

		/// <summary>
		/// Wraps an existing Java handle and leaves the handling of reference ownership to the
		/// LoginButton base constructor.
		/// </summary>
		protected DeviceLoginButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_getDeviceRedirectUri;
	}

}
