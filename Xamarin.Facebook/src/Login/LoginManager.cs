/*
 * Binds the Java class com/facebook/login/LoginManager and its nested start-activity delegate
 * classes to managed wrapper types over JNI. Calls from managed code go out through JNI method IDs
 * kept in static fields, and each call picks a virtual or a nonvirtual JNI call depending on
 * whether the object is a managed subclass. Calls from Java come in through the static n_ methods,
 * which the runtime reaches through the handler-factory names in the Register attributes when a
 * managed subclass overrides a member. Each n_ method finds the managed peer, converts the
 * arguments and calls the virtual managed member. All shared state is static and filled lazily on
 * first use: class handles, method IDs and marshaling delegates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Java.Lang;
using Xamarin.Facebook;

namespace Xamarin.Facebook.Login
{
	[global::Android.Runtime.Register ("com/facebook/login/LoginManager", DoNotGenerateAcw=true)]
	public partial class LoginManager : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference for the Java LoginManager class. It stays zero until
		/// class_ref is first read; FindClass then fills it through the ref parameter, and later
		/// reads reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass with a ref field looks the class up only while the field is still
				// zero, so every member below can read class_ref on each call without repeating
				// the lookup.
				return JNIEnv.FindClass ("com/facebook/login/LoginManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// Wraps an existing Java object handle instead of creating a new Java object. The transfer
		/// value says whether the wrapper takes over the passed reference (for example
		/// TransferLocalRef for a handle returned by a JNI call) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		protected LoginManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark the level of the binding itself. Members compare
		/// GetType() with ThresholdType to choose between ordinary virtual JNI dispatch and a
		/// nonvirtual call into ThresholdClass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LoginManager); }
		}

		[global::Android.Runtime.Register ("com/facebook/login/LoginManager$ActivityStartActivityDelegate", DoNotGenerateAcw=true)]
		public partial class ActivityStartActivityDelegate : global::Java.Lang.Object, global::Xamarin.Facebook.Login.IStartActivityDelegate {
			/// <summary>
			/// This is a class handle cache of its own, so class_ref inside this nested type
			/// resolves the nested Java class and not LoginManager.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/login/LoginManager$ActivityStartActivityDelegate", ref java_class_handle);
				}
			}

			protected ActivityStartActivityDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ActivityStartActivityDelegate); }
			}

			/// <summary>
			/// Holds the marshaling delegate for Java calls to getActivityContext. It stays null
			/// until the runtime first asks for the handler.
			/// </summary>
			static Delegate cb_getActivityContext;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on ActivityContext names this method. The runtime calls it by
			/// that name when a managed subclass overrides the property and its Java peer must
			/// route getActivityContext into managed code. JNINativeWrapper.CreateDelegate wraps
			/// n_GetActivityContext so that managed exceptions are marshaled at the native
			/// boundary. The static field reuses one delegate instance and keeps it alive.
			/// </summary>
			static Delegate GetGetActivityContextHandler ()
			{
				if (cb_getActivityContext == null)
					cb_getActivityContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActivityContext);
				return cb_getActivityContext;
			}

			/// <summary>
			/// Java calls this entry point. It resolves the managed peer for native__this with
			/// DoNotTransfer, because references passed into a native method belong to the JVM. It
			/// then reads the possibly overridden ActivityContext and returns it as a new local
			/// reference, which Java receives as the method result.
			/// </summary>
			static IntPtr n_GetActivityContext (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Login.LoginManager.ActivityStartActivityDelegate __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager.ActivityStartActivityDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ActivityContext);
			}
#pragma warning restore 0169

			/// <summary>
			/// Holds the cached JNI method ID for getActivityContext on this class; zero means it
			/// has not been looked up yet.
			/// </summary>
			static IntPtr id_getActivityContext;
			public virtual global::Android.App.Activity ActivityContext {
				[Register ("getActivityContext", "()Landroid/app/Activity;", "GetGetActivityContextHandler")]
				get {
					if (id_getActivityContext == IntPtr.Zero)
						id_getActivityContext = JNIEnv.GetMethodID (class_ref, "getActivityContext", "()Landroid/app/Activity;");
					// Both branches pass the returned local reference to GetObject with
					// TransferLocalRef. The wrapper takes that reference over, so the getter
					// leaves no extra local reference behind.
					try {

						// When the object is exactly this binding type, a normal virtual call is
						// correct. For a managed subclass, a virtual call would reach the
						// subclass's Java peer, which routes back into the managed override
						// through n_GetActivityContext. The code therefore calls the
						// ThresholdClass implementation nonvirtually, so an override can call base
						// without looping. The method ID for the nonvirtual branch is looked up on
						// each call, not cached.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallObjectMethod  (Handle, id_getActivityContext), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getActivityContext", "()Landroid/app/Activity;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Uses the same lazy-delegate pattern for Java calls to startActivityForResult(Intent,
			/// int). That method returns nothing, so the delegate is an Action taking the
			/// environment, the object and both arguments.
			/// </summary>
			static Delegate cb_startActivityForResult_Landroid_content_Intent_I;
#pragma warning disable 0169
			static Delegate GetStartActivityForResult_Landroid_content_Intent_IHandler ()
			{
				if (cb_startActivityForResult_Landroid_content_Intent_I == null)
					cb_startActivityForResult_Landroid_content_Intent_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_StartActivityForResult_Landroid_content_Intent_I);
				return cb_startActivityForResult_Landroid_content_Intent_I;
			}

			/// <summary>
			/// Converts the Java Intent to its managed wrapper without taking ownership, passes the
			/// int request code through unchanged, and calls the peer's managed
			/// StartActivityForResult, where a subclass override runs.
			/// </summary>
			static void n_StartActivityForResult_Landroid_content_Intent_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Xamarin.Facebook.Login.LoginManager.ActivityStartActivityDelegate __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager.ActivityStartActivityDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.StartActivityForResult (p0, p1);
			}
#pragma warning restore 0169
		}

		[global::Android.Runtime.Register ("com/facebook/login/LoginManager$FragmentStartActivityDelegate", DoNotGenerateAcw=true)]
		public partial class FragmentStartActivityDelegate : global::Java.Lang.Object, global::Xamarin.Facebook.Login.IStartActivityDelegate {
			/// <summary>
			/// This is the class handle cache for the fragment-based delegate's Java class. It is
			/// separate from the activity-based delegate, so each nested type resolves its own Java
			/// class.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/login/LoginManager$FragmentStartActivityDelegate", ref java_class_handle);
				}
			}

			protected FragmentStartActivityDelegate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (FragmentStartActivityDelegate); }
			}

			/// <summary>
			/// Keeps a delegate cache separate from the activity-based delegate's, because the
			/// handler registered for this Java class must dispatch to this type's
			/// n_GetActivityContext.
			/// </summary>
			static Delegate cb_getActivityContext;
#pragma warning disable 0169
			static Delegate GetGetActivityContextHandler ()
			{
				if (cb_getActivityContext == null)
					cb_getActivityContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActivityContext);
				return cb_getActivityContext;
			}

			static IntPtr n_GetActivityContext (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Login.LoginManager.FragmentStartActivityDelegate __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager.FragmentStartActivityDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ActivityContext);
			}
#pragma warning restore 0169

			/// <summary>
			/// Each nested class caches its own method ID, looked up on its own class_ref, so an ID
			/// from one Java class is never used on the other.
			/// </summary>
			static IntPtr id_getActivityContext;
			public virtual global::Android.App.Activity ActivityContext {
				[Register ("getActivityContext", "()Landroid/app/Activity;", "GetGetActivityContextHandler")]
				get {
					if (id_getActivityContext == IntPtr.Zero)
						id_getActivityContext = JNIEnv.GetMethodID (class_ref, "getActivityContext", "()Landroid/app/Activity;");
					try {

						// Uses the same split as the activity-based delegate. A managed subclass
						// forces the nonvirtual path, so an overriding ActivityContext can call
						// the base getter without re-entering itself.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallObjectMethod  (Handle, id_getActivityContext), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getActivityContext", "()Landroid/app/Activity;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			static Delegate cb_startActivityForResult_Landroid_content_Intent_I;
#pragma warning disable 0169
			static Delegate GetStartActivityForResult_Landroid_content_Intent_IHandler ()
			{
				if (cb_startActivityForResult_Landroid_content_Intent_I == null)
					cb_startActivityForResult_Landroid_content_Intent_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_StartActivityForResult_Landroid_content_Intent_I);
				return cb_startActivityForResult_Landroid_content_Intent_I;
			}

			/// <summary>
			/// Dispatches to this fragment-based delegate's StartActivityForResult. The Intent and
			/// the request code are converted the same way as for the activity-based delegate.
			/// </summary>
			static void n_StartActivityForResult_Landroid_content_Intent_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Xamarin.Facebook.Login.LoginManager.FragmentStartActivityDelegate __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager.FragmentStartActivityDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.StartActivityForResult (p0, p1);
			}
#pragma warning restore 0169
		}

		/// <summary>
		/// Maps the nested LoginLoggerHolder Java class. The wrapper declares only the handle
		/// constructor, with no class handle cache and no bound members.
		/// </summary>
		[global::Android.Runtime.Register ("com/facebook/login/LoginManager$LoginLoggerHolder", DoNotGenerateAcw=true)]
		public class LoginLoggerHolder : global::Java.Lang.Object {
			protected LoginLoggerHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
			}

		}

		#region "Marshaling myMembers"
		/// <summary>
		/// Holds the marshaling delegate for Java calls to getDefaultAudience, created on the first
		/// handler request.
		/// </summary>
		static Delegate cb_getDefaultAudience;
#pragma warning disable 0169
		static Delegate GetGetDefaultAudienceHandler ()
		{
			if (cb_getDefaultAudience == null)
				cb_getDefaultAudience = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDefaultAudience);
			return cb_getDefaultAudience;
		}

		/// <summary>
		/// Returns the managed DefaultAudience as a local JNI handle. A null result becomes a zero
		/// handle.
		/// </summary>
		static IntPtr n_GetDefaultAudience (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DefaultAudience);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the method ID for getDefaultAudience, looked up on the LoginManager class the
		/// first time the property is read.
		/// </summary>
		static IntPtr id_getDefaultAudience;
		public virtual global::Xamarin.Facebook.Login.DefaultAudience DefaultAudience {
			[Register ("getDefaultAudience", "()Lcom/facebook/login/DefaultAudience;", "GetGetDefaultAudienceHandler")]
			get {
				if (id_getDefaultAudience == IntPtr.Zero)
					id_getDefaultAudience = JNIEnv.GetMethodID (class_ref, "getDefaultAudience", "()Lcom/facebook/login/DefaultAudience;");
				try {

					// DefaultAudience is a wrapped Java object and not a C# enum, so the value
					// comes back as an object reference and is converted with GetObject. The
					// choice between a virtual and a nonvirtual call follows the same subclass
					// rule as the delegate getters.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.DefaultAudience> (JNIEnv.CallObjectMethod  (Handle, id_getDefaultAudience), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.DefaultAudience> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDefaultAudience", "()Lcom/facebook/login/DefaultAudience;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds the static method ID for getInstance. GetStaticMethodID is required here, because
		/// an instance method ID cannot be used with CallStaticObjectMethod.
		/// </summary>
		static IntPtr id_getInstance;
		public static global::Xamarin.Facebook.Login.LoginManager Instance {
			[Register ("getInstance", "()Lcom/facebook/login/LoginManager;", "GetGetInstanceHandler")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/facebook/login/LoginManager;");
				try {
					// A static call has no override to bypass, so there is no ThresholdType check;
					// it always invokes on class_ref. Every read of Instance makes a JNI call, and
					// GetObject may return an existing managed wrapper for the same Java object.
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds the marshaling delegate for Java calls to getLoginBehavior, following the same
		/// lazy pattern as getDefaultAudience.
		/// </summary>
		static Delegate cb_getLoginBehavior;
#pragma warning disable 0169
		static Delegate GetGetLoginBehaviorHandler ()
		{
			if (cb_getLoginBehavior == null)
				cb_getLoginBehavior = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLoginBehavior);
			return cb_getLoginBehavior;
		}

		/// <summary>
		/// Reads the possibly overridden managed LoginBehavior and hands it back to Java as a local
		/// handle.
		/// </summary>
		static IntPtr n_GetLoginBehavior (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LoginBehavior);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the method ID for getLoginBehavior; zero until the first read of LoginBehavior.
		/// </summary>
		static IntPtr id_getLoginBehavior;
		public virtual global::Xamarin.Facebook.Login.LoginBehavior LoginBehavior {
			[Register ("getLoginBehavior", "()Lcom/facebook/login/LoginBehavior;", "GetGetLoginBehaviorHandler")]
			get {
				if (id_getLoginBehavior == IntPtr.Zero)
					id_getLoginBehavior = JNIEnv.GetMethodID (class_ref, "getLoginBehavior", "()Lcom/facebook/login/LoginBehavior;");
				try {

					// LoginBehavior is also a wrapped Java object. The returned local reference is
					// transferred to the wrapper, and managed subclasses take the nonvirtual
					// branch.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginBehavior> (JNIEnv.CallObjectMethod  (Handle, id_getLoginBehavior), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginBehavior> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLoginBehavior", "()Lcom/facebook/login/LoginBehavior;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java side has three logInWithPublishPermissions overloads: one for an Activity, one
		/// for a framework Fragment and one for a support-library Fragment. Each gets its own
		/// delegate cache, named after its JNI parameter types, so the runtime can register the
		/// overloads separately.
		/// </summary>
		static Delegate cb_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_ == null)
				cb_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_);
			return cb_logInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_;
		}

		/// <summary>
		/// Wraps the Activity and the Java permissions collection without taking ownership of
		/// either handle, then calls the Activity overload of the managed
		/// LogInWithPublishPermissions. FromJniHandle presents the Java collection as
		/// ICollection&lt;string&gt;.
		/// </summary>
		static void n_LogInWithPublishPermissions_Landroid_app_Activity_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithPublishPermissions (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_ == null)
				cb_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_);
			return cb_logInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
		}

		/// <summary>
		/// Handles the overload taking Android.App.Fragment. The JNI signature Java called decides
		/// which n_ method runs, and the managed overload is then chosen by the static type of p0.
		/// </summary>
		static void n_LogInWithPublishPermissions_Landroid_app_Fragment_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithPublishPermissions (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ == null)
				cb_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_);
			return cb_logInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
		}

		/// <summary>
		/// Handles the overload taking the support-library Android.Support.V4.App.Fragment, which
		/// is a different type from Android.App.Fragment. The permissions are converted the same
		/// way as in the other two overloads.
		/// </summary>
		static void n_LogInWithPublishPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithPublishPermissions (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// logInWithReadPermissions follows the same three-overload layout as the publish variant,
		/// with one delegate cache per signature.
		/// </summary>
		static Delegate cb_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_ == null)
				cb_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_);
			return cb_logInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_;
		}

		/// <summary>
		/// Converts the Activity and the permissions collection with DoNotTransfer and calls the
		/// Activity overload of LogInWithReadPermissions.
		/// </summary>
		static void n_LogInWithReadPermissions_Landroid_app_Activity_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithReadPermissions (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_ == null)
				cb_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_);
			return cb_logInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_;
		}

		/// <summary>
		/// Handles the framework Fragment overload of the read-permissions login.
		/// </summary>
		static void n_LogInWithReadPermissions_Landroid_app_Fragment_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithReadPermissions (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
#pragma warning disable 0169
		static Delegate GetLogInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_Handler ()
		{
			if (cb_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ == null)
				cb_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_);
			return cb_logInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_;
		}

		/// <summary>
		/// Handles the support-library Fragment overload of the read-permissions login.
		/// </summary>
		static void n_LogInWithReadPermissions_Landroid_support_v4_app_Fragment_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.ICollection<string> p1 = global::Android.Runtime.JavaCollection<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			__this.LogInWithReadPermissions (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the marshaling delegate for Java calls to logOut. It takes no arguments beyond the
		/// environment and the object.
		/// </summary>
		static Delegate cb_logOut;
#pragma warning disable 0169
		static Delegate GetLogOutHandler ()
		{
			if (cb_logOut == null)
				cb_logOut = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LogOut);
			return cb_logOut;
		}

		/// <summary>
		/// Resolves the peer and calls the managed LogOut, so a subclass override runs when Java
		/// calls logOut.
		/// </summary>
		static void n_LogOut (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LogOut ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the method ID for logOut. The "()V" signature means no parameters and a void
		/// result.
		/// </summary>
		static IntPtr id_logOut;
		[Register ("logOut", "()V", "GetLogOutHandler")]
		public virtual unsafe void LogOut ()
		{
			if (id_logOut == IntPtr.Zero)
				id_logOut = JNIEnv.GetMethodID (class_ref, "logOut", "()V");
			try {

				// Takes no arguments and returns nothing. The virtual or nonvirtual choice still
				// applies, so an override of LogOut that calls base reaches the Java
				// implementation directly.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logOut);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logOut", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Holds the marshaling delegate for registerCallback, whose two object arguments match the
		/// four-IntPtr Action shape.
		/// </summary>
		static Delegate cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
#pragma warning disable 0169
		static Delegate GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler ()
		{
			if (cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ == null)
				cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_);
			return cb_registerCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_;
		}

		/// <summary>
		/// Converts both handles to interface types: GetObject returns a managed object
		/// implementing ICallbackManager or IFacebookCallback for each Java object. Both are
		/// converted with DoNotTransfer before the managed RegisterCallback is called.
		/// </summary>
		static void n_RegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_callbackManager, IntPtr native_callback)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.ICallbackManager p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.ICallbackManager> (native_callbackManager, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.IFacebookCallback p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.IFacebookCallback> (native_callback, JniHandleOwnership.DoNotTransfer);
			__this.RegisterCallback (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// resolveError has the same three host types as the login methods, each paired with a
		/// GraphResponse, and each gets its own delegate cache.
		/// </summary>
		static Delegate cb_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_;
#pragma warning disable 0169
		static Delegate GetResolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_Handler ()
		{
			if (cb_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_ == null)
				cb_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ResolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_);
			return cb_resolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_;
		}

		/// <summary>
		/// Converts the Activity and the GraphResponse without taking ownership and calls the
		/// Activity overload of ResolveError.
		/// </summary>
		static void n_ResolveError_Landroid_app_Activity_Lcom_facebook_GraphResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, IntPtr native_response)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.GraphResponse p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.GraphResponse> (native_response, JniHandleOwnership.DoNotTransfer);
			__this.ResolveError (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_;
#pragma warning disable 0169
		static Delegate GetResolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_Handler ()
		{
			if (cb_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_ == null)
				cb_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ResolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_);
			return cb_resolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_;
		}

		/// <summary>
		/// Handles the framework Fragment overload of resolveError.
		/// </summary>
		static void n_ResolveError_Landroid_app_Fragment_Lcom_facebook_GraphResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_response)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.GraphResponse p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.GraphResponse> (native_response, JniHandleOwnership.DoNotTransfer);
			__this.ResolveError (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_;
#pragma warning disable 0169
		static Delegate GetResolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_Handler ()
		{
			if (cb_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_ == null)
				cb_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ResolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_);
			return cb_resolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_;
		}

		/// <summary>
		/// Handles the support-library Fragment overload of resolveError.
		/// </summary>
		static void n_ResolveError_Landroid_support_v4_app_Fragment_Lcom_facebook_GraphResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment, IntPtr native_response)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment p0 = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.GraphResponse p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.GraphResponse> (native_response, JniHandleOwnership.DoNotTransfer);
			__this.ResolveError (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// setDefaultAudience returns a value, so its delegate is a Func whose last IntPtr is the
		/// returned handle, unlike the void setters' Action shape.
		/// </summary>
		static Delegate cb_setDefaultAudience_Lcom_facebook_login_DefaultAudience_;
#pragma warning disable 0169
		static Delegate GetSetDefaultAudience_Lcom_facebook_login_DefaultAudience_Handler ()
		{
			if (cb_setDefaultAudience_Lcom_facebook_login_DefaultAudience_ == null)
				cb_setDefaultAudience_Lcom_facebook_login_DefaultAudience_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDefaultAudience_Lcom_facebook_login_DefaultAudience_);
			return cb_setDefaultAudience_Lcom_facebook_login_DefaultAudience_;
		}

		/// <summary>
		/// Converts the incoming DefaultAudience, calls the managed SetDefaultAudience, and returns
		/// its result to Java as a new local reference.
		/// </summary>
		static IntPtr n_SetDefaultAudience_Lcom_facebook_login_DefaultAudience_ (IntPtr jnienv, IntPtr native__this, IntPtr native_defaultAudience)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.Login.DefaultAudience p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.DefaultAudience> (native_defaultAudience, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDefaultAudience (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// setLoginBehavior also returns an object, so its delegate uses the same Func shape as
		/// setDefaultAudience.
		/// </summary>
		static Delegate cb_setLoginBehavior_Lcom_facebook_login_LoginBehavior_;
#pragma warning disable 0169
		static Delegate GetSetLoginBehavior_Lcom_facebook_login_LoginBehavior_Handler ()
		{
			if (cb_setLoginBehavior_Lcom_facebook_login_LoginBehavior_ == null)
				cb_setLoginBehavior_Lcom_facebook_login_LoginBehavior_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLoginBehavior_Lcom_facebook_login_LoginBehavior_);
			return cb_setLoginBehavior_Lcom_facebook_login_LoginBehavior_;
		}

		/// <summary>
		/// Converts the LoginBehavior argument, calls the managed SetLoginBehavior, and passes its
		/// result back as a local handle; a null result becomes a zero handle.
		/// </summary>
		static IntPtr n_SetLoginBehavior_Lcom_facebook_login_LoginBehavior_ (IntPtr jnienv, IntPtr native__this, IntPtr native_loginBehavior)
		{
			global::Xamarin.Facebook.Login.LoginManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.Login.LoginBehavior p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.LoginBehavior> (native_loginBehavior, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetLoginBehavior (p0));
			return __ret;
		}
#pragma warning restore 0169

		#endregion
	}
}
