/*
 * Forwards LoginManager's public operations and the start-activity calls of its two delegates to
 * the Java SDK through JNI. Each method caches its method ID in a static field on first use and
 * marshals its arguments into a stack-allocated JValue array. It then makes a virtual call, or a
 * nonvirtual one on the bound Java class when the object is a managed subclass. The login methods
 * also copy a managed string collection into a temporary Java collection and free that local
 * reference afterwards. The two setters return the LoginManager wrapper Java hands back, so
 * further calls can be chained on it. Overloads for an Activity, a platform Fragment or a support
 * Fragment each bind a separate Java method.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook.Login
{
	// The bound methods whose JNI callbacks are in LoginManager.cs.
	public partial class LoginManager {

		public partial class ActivityStartActivityDelegate {

			/// <summary>
			/// Method ID cache for this delegate's startActivityForResult.
			/// FragmentStartActivityDelegate keeps its own field, because each is resolved against
			/// its own class.
			/// </summary>
			static IntPtr id_startActivityForResult_Landroid_content_Intent_I;
			[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "GetStartActivityForResult_Landroid_content_Intent_IHandler")]
			public virtual unsafe void StartActivityForResult (global::Android.Content.Intent p0, int p1)
			{
				if (id_startActivityForResult_Landroid_content_Intent_I == IntPtr.Zero)
					id_startActivityForResult_Landroid_content_Intent_I = JNIEnv.GetMethodID (class_ref, "startActivityForResult", "(Landroid/content/Intent;I)V");
				try {
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (p0);
					// The second argument is the request code, passed as a jint.
					__args [1] = new JValue (p1);
					// For a managed subclass of the delegate, the nonvirtual call runs the Java
					// delegate's method instead of recursing into the managed override.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_startActivityForResult_Landroid_content_Intent_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startActivityForResult", "(Landroid/content/Intent;I)V"), __args);
				} finally {
				}
			}
		}

		public partial class FragmentStartActivityDelegate {

			/// <summary>
			/// Separate from the Activity delegate's cache of the same name, because the two static
			/// fields belong to different nested classes.
			/// </summary>
			static IntPtr id_startActivityForResult_Landroid_content_Intent_I;
			[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "GetStartActivityForResult_Landroid_content_Intent_IHandler")]
			public virtual unsafe void StartActivityForResult (global::Android.Content.Intent p0, int p1)
			{
				if (id_startActivityForResult_Landroid_content_Intent_I == IntPtr.Zero)
					id_startActivityForResult_Landroid_content_Intent_I = JNIEnv.GetMethodID (class_ref, "startActivityForResult", "(Landroid/content/Intent;I)V");
				try {
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (p1);
					// Same dispatch as the Activity delegate. Only a managed subclass of
					// FragmentStartActivityDelegate takes the nonvirtual branch.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_startActivityForResult_Landroid_content_Intent_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startActivityForResult", "(Landroid/content/Intent;I)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// This is one of six login entry points. They differ only in the host (Activity, platform
		/// Fragment or support Fragment) and in whether the Java method asks for publish or read
		/// permissions.
		/// </summary>
		static IntPtr id_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_;
		[Register ("logInWithPublishPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V", "GetLogInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithPublishPermissions (global::Android.App.Activity activity, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithPublishPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V");
			// Copies the managed permission strings into a new Java collection and holds a local
			// reference to it. Java receives that handle, not the managed ICollection.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (activity);
				// native_permissions is a raw handle, so the JValue is built from the IntPtr
				// rather than from a managed wrapper.
				__args [1] = new JValue (native_permissions);
				// In the subclass branch, the method ID is looked up afresh on each call instead
				// of being read from the cache.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithPublishPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V"), __args);
			} finally {
				// Runs even when the Java call throws, so every call frees the temporary
				// collection's local reference. Otherwise it would stay held until the current JNI
				// frame ends.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Platform Fragment overload. The android/app/Fragment type in the signature is what
		/// separates it from the support-library overload of the same Java name.
		/// </summary>
		static IntPtr id_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
		[Register ("logInWithPublishPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V", "GetLogInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithPublishPermissions (global::Android.App.Fragment fragment, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithPublishPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V");
			// Same conversion as the Activity overload. The collection exists only for the length
			// of this call.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (native_permissions);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithPublishPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V"), __args);
			} finally {
				// Freed here because ownership of the temporary collection never passes to a
				// managed wrapper.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Support-library Fragment overload, bound to the android/support/v4/app/Fragment
		/// signature.
		/// </summary>
		static IntPtr id_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
		[Register ("logInWithPublishPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V", "GetLogInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithPublishPermissions (global::Android.Support.V4.App.Fragment fragment, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithPublishPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V");
			// The permission strings are copied again for each call. Nothing is cached between
			// logins.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (native_permissions);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithPublishPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V"), __args);
			} finally {
				// Releases the local reference whether the login call returns or throws.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Same marshalling as the publish overloads. The method name string is the only thing that
		/// separates it from the publish Activity overload.
		/// </summary>
		static IntPtr id_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_;
		[Register ("logInWithReadPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V", "GetLogInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithReadPermissions (global::Android.App.Activity activity, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithReadPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V");
			// Each call builds a fresh Java collection from the managed permissions.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (activity);
				__args [1] = new JValue (native_permissions);
				// The dispatch rule matches the other methods: virtual for the bound type,
				// nonvirtual on ThresholdClass for a managed subclass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithReadPermissions", "(Landroid/app/Activity;Ljava/util/Collection;)V"), __args);
			} finally {
				// Frees the temporary collection even if logInWithReadPermissions throws.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Platform Fragment overload of the read-permission login.
		/// </summary>
		static IntPtr id_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
		[Register ("logInWithReadPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V", "GetLogInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithReadPermissions (global::Android.App.Fragment fragment, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithReadPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V");
			// The collection handle is local to this call and is deleted in the finally block
			// below.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (native_permissions);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithReadPermissions", "(Landroid/app/Fragment;Ljava/util/Collection;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Support Fragment overload of the read-permission login, with its own cached method ID.
		/// </summary>
		static IntPtr id_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
		[Register ("logInWithReadPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V", "GetLogInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_Handler")]
		public virtual unsafe void LogInWithReadPermissions (global::Android.Support.V4.App.Fragment fragment, global::System.Collections.Generic.ICollection<string> permissions)
		{
			if (id_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ == IntPtr.Zero)
				id_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "logInWithReadPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V");
			// Converted the same way as the other five login overloads.
			IntPtr native_permissions = global::Android.Runtime.JavaCollection<string>.ToLocalJniHandle (permissions);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (native_permissions);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logInWithReadPermissions", "(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V"), __args);
			} finally {
				// Last of the six cleanup points. Each login overload frees its own temporary
				// collection.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Registers a FacebookCallback on the Java LoginManager through the given callback
		/// manager. Both arguments go to Java as the handles of their Java-backed objects.
		/// </summary>
		static IntPtr id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler")]
		public virtual unsafe void RegisterCallback (global::Xamarin.Facebook.ICallbackManager callbackManager, global::Xamarin.Facebook.IFacebookCallback callback)
		{
			if (id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == IntPtr.Zero)
				id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNIEnv.GetMethodID (class_ref, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (callbackManager);
				__args [1] = new JValue (callback);
				// Unlike the login methods, no temporary Java object is created here, so nothing
				// needs releasing afterwards.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Passes the host Activity and the GraphResponse wrapper's handle to the Java
		/// resolveError.
		/// </summary>
		static IntPtr id_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_;
		[Register ("resolveError", "(Landroid/app/Activity;Lcom/facebook/GraphResponse;)V", "GetResolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_Handler")]
		public virtual unsafe void ResolveError (global::Android.App.Activity activity, global::Xamarin.Facebook.GraphResponse response)
		{
			if (id_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_ == IntPtr.Zero)
				id_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_ = JNIEnv.GetMethodID (class_ref, "resolveError", "(Landroid/app/Activity;Lcom/facebook/GraphResponse;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (activity);
				__args [1] = new JValue (response);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resolveError", "(Landroid/app/Activity;Lcom/facebook/GraphResponse;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Platform Fragment overload. It binds a separate Java method told apart by the
		/// android/app/Fragment parameter type.
		/// </summary>
		static IntPtr id_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_;
		[Register ("resolveError", "(Landroid/app/Fragment;Lcom/facebook/GraphResponse;)V", "GetResolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_Handler")]
		public virtual unsafe void ResolveError (global::Android.App.Fragment fragment, global::Xamarin.Facebook.GraphResponse response)
		{
			if (id_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_ == IntPtr.Zero)
				id_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_ = JNIEnv.GetMethodID (class_ref, "resolveError", "(Landroid/app/Fragment;Lcom/facebook/GraphResponse;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (response);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resolveError", "(Landroid/app/Fragment;Lcom/facebook/GraphResponse;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Support Fragment overload, with the same argument order as the other two ResolveError
		/// methods: host first, response second.
		/// </summary>
		static IntPtr id_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_;
		[Register ("resolveError", "(Landroid/support/v4/app/Fragment;Lcom/facebook/GraphResponse;)V", "GetResolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_Handler")]
		public virtual unsafe void ResolveError (global::Android.Support.V4.App.Fragment fragment, global::Xamarin.Facebook.GraphResponse response)
		{
			if (id_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_ == IntPtr.Zero)
				id_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_ = JNIEnv.GetMethodID (class_ref, "resolveError", "(Landroid/support/v4/app/Fragment;Lcom/facebook/GraphResponse;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (fragment);
				__args [1] = new JValue (response);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resolveError", "(Landroid/support/v4/app/Fragment;Lcom/facebook/GraphResponse;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The DefaultAudience argument already wraps a Java enum constant, because its constructor
		/// is internal. It is passed as that constant's handle.
		/// </summary>
		static IntPtr id_setDefaultAudience_Lcom_facebook_login_DefaultAudience_;
		[Register ("setDefaultAudience", "(Lcom/facebook/login/DefaultAudience;)Lcom/facebook/login/LoginManager;", "GetSetDefaultAudience_Lcom_facebook_login_DefaultAudience_Handler")]
		public virtual unsafe global::Xamarin.Facebook.Login.LoginManager SetDefaultAudience (global::Xamarin.Facebook.Login.DefaultAudience defaultAudience)
		{
			if (id_setDefaultAudience_Lcom_facebook_login_DefaultAudience_ == IntPtr.Zero)
				id_setDefaultAudience_Lcom_facebook_login_DefaultAudience_ = JNIEnv.GetMethodID (class_ref, "setDefaultAudience", "(Lcom/facebook/login/DefaultAudience;)Lcom/facebook/login/LoginManager;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (defaultAudience);
				// GetObject takes ownership of the returned local reference and yields the
				// LoginManager wrapper for the Java object that setDefaultAudience returns.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (JNIEnv.CallObjectMethod (Handle, id_setDefaultAudience_Lcom_facebook_login_DefaultAudience_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDefaultAudience", "(Lcom/facebook/login/DefaultAudience;)Lcom/facebook/login/LoginManager;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Like SetDefaultAudience, this takes a LoginBehavior that wraps a Java enum constant and
		/// passes it to Java by handle.
		/// </summary>
		static IntPtr id_setLoginBehavior_Lcom_facebook_login_LoginBehavior_;
		[Register ("setLoginBehavior", "(Lcom/facebook/login/LoginBehavior;)Lcom/facebook/login/LoginManager;", "GetSetLoginBehavior_Lcom_facebook_login_LoginBehavior_Handler")]
		public virtual unsafe global::Xamarin.Facebook.Login.LoginManager SetLoginBehavior (global::Xamarin.Facebook.Login.LoginBehavior loginBehavior)
		{
			if (id_setLoginBehavior_Lcom_facebook_login_LoginBehavior_ == IntPtr.Zero)
				id_setLoginBehavior_Lcom_facebook_login_LoginBehavior_ = JNIEnv.GetMethodID (class_ref, "setLoginBehavior", "(Lcom/facebook/login/LoginBehavior;)Lcom/facebook/login/LoginManager;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (loginBehavior);
				// The returned LoginManager wrapper owns the local reference from Java. A managed
				// subclass goes through the nonvirtual path, so Java's setter runs.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (JNIEnv.CallObjectMethod (Handle, id_setLoginBehavior_Lcom_facebook_login_LoginBehavior_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLoginBehavior", "(Lcom/facebook/login/LoginBehavior;)Lcom/facebook/login/LoginManager;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
