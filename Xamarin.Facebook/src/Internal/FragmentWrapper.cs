/*
 * Wraps the Java FragmentWrapper class so managed code can build one around either a
 * support-library Fragment or a platform Fragment, then read its activity and fragments or start
 * an activity for a result, with each call forwarded over JNI. Both constructors share one scheme:
 * a managed subclass gets a Java object of its own registered Java type, while the exact type is
 * created from class_ref with a cached constructor ID. NativeFragment, SupportFragment and
 * StartActivityForResult are virtual, and for each one a static handler supplies a delegate Java
 * can call, which finds the managed object and runs the possibly overridden member.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']"
	[global::Android.Runtime.Register ("com/facebook/internal/FragmentWrapper", DoNotGenerateAcw=true)]
	public class FragmentWrapper : global::Java.Lang.Object {
		/// <summary>
		/// Per-class cache for the Java class handle, filled by class_ref on its first read.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/FragmentWrapper", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used by the virtual members below: when GetType() equals ThresholdType the object is
		/// exactly this class and an ordinary virtual JNI call is made; otherwise the call is bound
		/// non-virtually to ThresholdClass, so Java runs its own implementation instead of
		/// dispatching back into the managed override, which would then call itself again.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FragmentWrapper); }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object.
		/// </summary>
		protected FragmentWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Constructor ID for the support-library overload, needed only when the exact
		/// FragmentWrapper type is constructed.
		/// </summary>
		static IntPtr id_ctor_Landroid_support_v4_app_Fragment_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/constructor[@name='FragmentWrapper' and count(parameter)=1 and parameter[1][@type='android.support.v4.app.Fragment']]"
		[Register (".ctor", "(Landroid/support/v4/app/Fragment;)V", "")]
		public FragmentWrapper (global::Android.Support.V4.App.Fragment p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java object is already attached to this instance, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;
			try {

				// A managed subclass needs a Java object of its own registered Java type, so the
				// instance is created from GetType() and the signature string, not from class_ref.
				if (GetType () != typeof (FragmentWrapper)) {
					// Allocation and constructor run are split: SetHandle binds the new Java
					// object to this instance before FinishCreateInstance runs the Java
					// constructor, so calls the constructor makes back into overridden members can
					// find this instance.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/support/v4/app/Fragment;)V", new global::Android.Runtime.JValue [] { new global::Android.Runtime.JValue (p0) }),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/support/v4/app/Fragment;)V", new global::Android.Runtime.JValue [] { new global::Android.Runtime.JValue (p0) });
					return;
				}

				if (id_ctor_Landroid_support_v4_app_Fragment_ == IntPtr.Zero)
					id_ctor_Landroid_support_v4_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/support/v4/app/Fragment;)V");
				// Exact FragmentWrapper: the same two steps, using class_ref and the cached
				// constructor ID.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_support_v4_app_Fragment_, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_support_v4_app_Fragment_, new JValue (p0));
			} finally {
			}
		}

		static IntPtr id_ctor_Landroid_app_Fragment_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/constructor[@name='FragmentWrapper' and count(parameter)=1 and parameter[1][@type='android.app.Fragment']]"
		[Register (".ctor", "(Landroid/app/Fragment;)V", "")]
		public FragmentWrapper (global::Android.App.Fragment p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

				if (GetType () != typeof (FragmentWrapper)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Fragment;)V", new global::Android.Runtime.JValue [] { new global::Android.Runtime.JValue (p0) }),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Fragment;)V", new global::Android.Runtime.JValue [] { new global::Android.Runtime.JValue (p0) });
					return;
				}

				if (id_ctor_Landroid_app_Fragment_ == IntPtr.Zero)
					id_ctor_Landroid_app_Fragment_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Fragment;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Fragment_, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Fragment_, new JValue (p0));
			} finally {
			}
		}

		static IntPtr id_getActivity;
		/// <summary>
		/// Not virtual and has no subclass check, so every read makes an ordinary virtual JNI call
		/// to getActivity on this object.
		/// </summary>
		public global::Android.App.Activity Activity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/method[@name='getActivity' and count(parameter)=0]"
			[Register ("getActivity", "()Landroid/app/Activity;", "GetGetActivityHandler")]
			get {
				if (id_getActivity == IntPtr.Zero)
					id_getActivity = JNIEnv.GetMethodID (class_ref, "getActivity", "()Landroid/app/Activity;");
				try {

					return Java.Lang.Object.GetObject<Android.App.Activity> (JNIEnv.CallObjectMethod (Handle, id_getActivity), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Kept in a static field so each request for the handler returns the same delegate and it
		/// stays reachable while Java may call it.
		/// </summary>
		static Delegate cb_getNativeFragment;
		static Delegate GetGetNativeFragmentHandler ()
		{
			if (cb_getNativeFragment == null)
				cb_getNativeFragment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNativeFragment);
			return cb_getNativeFragment;
		}

		/// <summary>
		/// Entry point for Java calling getNativeFragment: DoNotTransfer because the this reference
		/// belongs to the JNI caller; the result goes back as a new local reference for Java to
		/// own.
		/// </summary>
		static IntPtr n_GetNativeFragment (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Internal.FragmentWrapper __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FragmentWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.NativeFragment);
		}

		static IntPtr id_getNativeFragment;
		/// <summary>
		/// Virtual so a subclass can override it; the Register attribute names
		/// GetGetNativeFragmentHandler as the handler Java uses to reach such an override.
		/// </summary>
		public virtual unsafe global::Android.App.Fragment NativeFragment {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/method[@name='getNativeFragment' and count(parameter)=0]"
			[Register ("getNativeFragment", "()Landroid/app/Fragment;", "GetGetNativeFragmentHandler")]
			get {
				if (id_getNativeFragment == IntPtr.Zero)
					id_getNativeFragment = JNIEnv.GetMethodID (class_ref, "getNativeFragment", "()Landroid/app/Fragment;");
				try {

					if (GetType () == ThresholdType)
						return Java.Lang.Object.GetObject<Android.App.Fragment> (JNIEnv.CallObjectMethod (Handle, id_getNativeFragment), JniHandleOwnership.TransferLocalRef);
					else
						return Java.Lang.Object.GetObject<Android.App.Fragment> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNativeFragment", "()Landroid/app/Fragment;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same caching as cb_getNativeFragment, for getSupportFragment.
		/// </summary>
		static Delegate cb_getSupportFragment;
		static Delegate GetGetSupportFragmentHandler ()
		{
			if (cb_getSupportFragment == null)
				cb_getSupportFragment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSupportFragment);
			return cb_getSupportFragment;
		}

		/// <summary>
		/// Mirrors n_GetNativeFragment, returning the support-library fragment instead.
		/// </summary>
		static IntPtr n_GetSupportFragment (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Internal.FragmentWrapper __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FragmentWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SupportFragment);
		}

		static IntPtr id_getSupportFragment;
		public virtual unsafe global::Android.Support.V4.App.Fragment SupportFragment {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/method[@name='getSupportFragment' and count(parameter)=0]"
			[Register ("getSupportFragment", "()Landroid/support/v4/app/Fragment;", "GetGetSupportFragmentHandler")]
			get {
				if (id_getSupportFragment == IntPtr.Zero)
					id_getSupportFragment = JNIEnv.GetMethodID (class_ref, "getSupportFragment", "()Landroid/support/v4/app/Fragment;");
				try {

					if (GetType () == ThresholdType)
						return Java.Lang.Object.GetObject<Android.Support.V4.App.Fragment> (JNIEnv.CallObjectMethod (Handle, id_getSupportFragment), JniHandleOwnership.TransferLocalRef);
					else
						return Java.Lang.Object.GetObject<Android.Support.V4.App.Fragment> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSupportFragment", "()Landroid/support/v4/app/Fragment;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_startActivityForResult_Landroid_content_Intent_I;
		static Delegate GetStartActivityForResult_Landroid_content_Intent_IHandler ()
		{
			if (cb_startActivityForResult_Landroid_content_Intent_I == null)
				cb_startActivityForResult_Landroid_content_Intent_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_StartActivityForResult_Landroid_content_Intent_I);
			return cb_startActivityForResult_Landroid_content_Intent_I;
		}

		/// <summary>
		/// Both the this reference and the Intent are borrowed from the JNI caller, hence
		/// DoNotTransfer; requestCode arrives as a plain int and is passed on unchanged.
		/// </summary>
		static void n_StartActivityForResult_Landroid_content_Intent_I (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, int requestCode)
		{
			global::Xamarin.Facebook.Internal.FragmentWrapper __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FragmentWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			__this.StartActivityForResult (intent, requestCode);
		}

		static IntPtr id_startActivityForResult_Landroid_content_Intent_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FragmentWrapper']/method[@name='startActivityForResult' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='int']]"
		[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "GetStartActivityForResult_Landroid_content_Intent_IHandler")]
		public virtual unsafe void StartActivityForResult (global::Android.Content.Intent p0, int p1)
		{
			if (id_startActivityForResult_Landroid_content_Intent_I == IntPtr.Zero)
				id_startActivityForResult_Landroid_content_Intent_I = JNIEnv.GetMethodID (class_ref, "startActivityForResult", "(Landroid/content/Intent;I)V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_startActivityForResult_Landroid_content_Intent_I, new JValue (p0), new JValue (p1));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startActivityForResult", "(Landroid/content/Intent;I)V"), new JValue (p0), new JValue (p1));
			} finally {
			}
		}

	}
}
