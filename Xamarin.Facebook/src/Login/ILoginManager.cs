/*
 * Exposes a Java login result object to C# through JNI. Three read-only properties each look up a
 * Java getter's method ID once, call it on the wrapped handle and turn the returned access token
 * or string set into managed wrappers. The static handler methods work the other way, letting Java
 * call those property getters on a managed instance through delegates that are built once and
 * cached in static fields. class_ref resolves and caches the Java class, and ThresholdClass and
 * ThresholdType use it to choose between virtual and nonvirtual calls.
 */
using System;
using Android.Runtime;
using System.Runtime;
using Android.OS;
using System.Collections.Generic;

namespace Xamarin.Facebook.Login
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login']/class[@name='LoginResult']"
	[global::Android.Runtime.Register ("com/facebook/login/LoginResult", DoNotGenerateAcw=true)]
	public class LoginResult : global::Java.Lang.Object {

		static IntPtr id_ctor_Lcom_facebook_AccessToken_Ljava_util_Set_Ljava_util_Set_;
		static IntPtr id_getAccessToken;

		// <summary>Access the com.facebook.login.LoginResult.getAccessToken() method.</summary>
		public virtual unsafe global::Xamarin.Facebook.AccessToken AccessToken {
			[Register ("getAccessToken", "()Lcom/facebook/AccessToken;", "GetGetAccessTokenHandler")]
			get {
				// The method ID is looked up on first access and kept in a static field, so later
				// reads skip the JNI lookup.
				if (id_getAccessToken == IntPtr.Zero)
					id_getAccessToken = JNIEnv.GetMethodID (class_ref, "getAccessToken", "()Lcom/facebook/AccessToken;");
				try {

					// When the object is exactly LoginResult, the cached ID is called virtually.
					// For a managed subclass, the Java method is called nonvirtually against
					// ThresholdClass, so the Java implementation runs instead of dispatching back
					// into the subclass override. That path looks the ID up again on every call.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallObjectMethod  (Handle, id_getAccessToken), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessToken", "()Lcom/facebook/AccessToken;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getRecentlyDeniedPermissions;
		static IntPtr id_getRecentlyDeniedPermissions;

		// <summary>Access the com.facebook.login.LoginResult.getRecentlyDeniedPermissions() method.</summary>
		public virtual unsafe global::System.Collections.Generic.ICollection<string> RecentlyDeniedPermissions {
			[Register ("getRecentlyDeniedPermissions", "()Ljava/util/Set;", "GetGetRecentlyDeniedPermissionsHandler")]
			get {
				if (id_getRecentlyDeniedPermissions == IntPtr.Zero)
					id_getRecentlyDeniedPermissions = JNIEnv.GetMethodID (class_ref, "getRecentlyDeniedPermissions", "()Ljava/util/Set;");
				try {

					// TransferLocalRef hands the local reference returned by Java to the JavaSet
					// wrapper, which then owns it and releases it.
					if (GetType () == ThresholdType)
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getRecentlyDeniedPermissions), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRecentlyDeniedPermissions", "()Ljava/util/Set;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getRecentlyGrantedPermissions;
		static IntPtr id_getRecentlyGrantedPermissions;

		// <summary>Access the com.facebook.login.LoginResult.getRecentlyGrantedPermissions() method.</summary>
		public virtual unsafe global::System.Collections.Generic.ICollection<string> RecentlyGrantedPermissions {
			[Register ("getRecentlyGrantedPermissions", "()Ljava/util/Set;", "GetGetRecentlyGrantedPermissionsHandler")]
			get {
				if (id_getRecentlyGrantedPermissions == IntPtr.Zero)
					id_getRecentlyGrantedPermissions = JNIEnv.GetMethodID (class_ref, "getRecentlyGrantedPermissions", "()Ljava/util/Set;");
				try {

					// Same dispatch as RecentlyDeniedPermissions, applied to the
					// granted-permissions set.
					if (GetType () == ThresholdType)
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getRecentlyGrantedPermissions), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaSet<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRecentlyGrantedPermissions", "()Ljava/util/Set;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getAccessToken;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate named by the Register attribute on AccessToken, building it on the
		/// first call. JNINativeWrapper.CreateDelegate wraps n_GetAccessToken so Java can invoke it
		/// as a native method.
		/// </summary>
		static Delegate GetGetAccessTokenHandler ()
		{
			if (cb_getAccessToken == null)
				cb_getAccessToken = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccessToken);
			return cb_getAccessToken;
		}

		static IntPtr n_GetAccessToken (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the Java caller still owns native__this, so the
			// managed peer is looked up without taking that reference.
			global::Xamarin.Facebook.Login.LoginResult __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The token goes back as a new local reference, which the JNI caller receives.
			return JNIEnv.ToLocalJniHandle (__this.AccessToken);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetRecentlyDeniedPermissionsHandler ()
		{
			if (cb_getRecentlyDeniedPermissions == null)
				cb_getRecentlyDeniedPermissions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRecentlyDeniedPermissions);
			return cb_getRecentlyDeniedPermissions;
		}

		static IntPtr n_GetRecentlyDeniedPermissions (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.LoginResult __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaSet converts the collection returned by the property into a Java Set local
			// reference for the Java caller.
			return global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.RecentlyDeniedPermissions);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetGetRecentlyGrantedPermissionsHandler ()
		{
			if (cb_getRecentlyGrantedPermissions == null)
				cb_getRecentlyGrantedPermissions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRecentlyGrantedPermissions);
			return cb_getRecentlyGrantedPermissions;
		}

		static IntPtr n_GetRecentlyGrantedPermissions (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.LoginResult __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.RecentlyGrantedPermissions);
		}
#pragma warning restore 0169

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass resolves the class on first use and stores its handle in
				// java_class_handle. Later calls return that cached handle.
				return JNIEnv.FindClass ("com/facebook/login/LoginResult", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LoginResult); }
		}

		/// <summary>
		/// Wraps an existing Java object handle, and transfer says whether this wrapper takes over
		/// the reference.
		/// </summary>
		protected LoginResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

}
