/*
 * Exposes Java classes and interfaces of the Facebook Android SDK to C# through JNI.
 * TestUserManager wraps a Java object handle, and its wrapper members share one pattern: look up a
 * JNI method ID once into a static field, turn managed arguments into local JNI references, call
 * into Java, wrap the returned reference as a managed object, and free the argument references in
 * a finally block. Calls also run the other way: the static n_ methods, reached through cached
 * delegates that the Register attributes name, let Java invoke overrides on managed subclasses.
 * The nested Mode class reads Java enum constants by static field ID, and the remaining interfaces
 * only declare Java signatures for the Android runtime to bind.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']"
	[global::Android.Runtime.Register ("com/facebook/TestUserManager", DoNotGenerateAcw=true)]
	public class TestUserManager : global::Java.Lang.Object
	{

		/// <summary>
		/// Cache for the Java class reference, shared by all instances; it stays zero until the
		/// first read of class_ref, when FindClass fills it through the ref argument.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Holds the delegate that lets Java call back into TestApplicationId; it is created on
		/// first request and then reused.
		/// </summary>
		static Delegate cb_getTestApplicationId;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the TestApplicationId getter, so the runtime calls
		/// this when it binds getTestApplicationId for a managed subclass; the static field keeps
		/// the delegate reachable for as long as Java may call it.
		/// </summary>
		static Delegate GetGetTestApplicationIdHandler ()
		{
			if (cb_getTestApplicationId == null)
				cb_getTestApplicationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTestApplicationId);
			return cb_getTestApplicationId;
		}

		/// <summary>
		/// Runs when Java calls getTestApplicationId on a managed peer: resolves the managed object
		/// without taking ownership of the caller's reference (DoNotTransfer), reads the property,
		/// which may be a subclass override, and returns a new Java string to the caller.
		/// </summary>
		static IntPtr n_GetTestApplicationId (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.TestUserManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TestApplicationId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method IDs, one per Java overload; zero means the ID has not been looked up
		/// yet, and each is filled lazily on the first call of its wrapper.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_getTestApplicationId;
		static IntPtr id_getTestApplicationSecret;
		static IntPtr id_getAccessTokenForPrivateUser_Ljava_util_List_;
		static IntPtr id_getAccessTokenForSharedUser_Ljava_util_List_;
		static IntPtr id_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_;

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer tells the base class
		/// whether the wrapper takes over the given reference or must make its own.
		/// </summary>
		protected TestUserManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/constructor[@name='TestUserManager' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		protected TestUserManager (string p0, string p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this instance, so
			// creating a second one would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become Java local references before either creation path runs; the
			// finally block frees them whichever path is taken, including the early return and an
			// exception.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			try {
				// A managed subclass is created through its own type rather than the fixed Java
				// class, so the Java object matches the subclass; SetHandle runs between the start
				// and finish calls, so this instance already holds its handle when the Java
				// constructor is invoked.
				if (GetType () != typeof (TestUserManager)) {
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;)V", new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;)V", new JValue (native_p0), new JValue (native_p1));
					return;
				}

				// Exact-type path: the constructor ID is looked up once against class_ref and
				// reused on later constructions.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;)V");
				// TransferLocalRef makes the wrapper take over the local reference NewObject
				// returns, so it is not freed separately here.
				SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);

			} finally {
				// Deleting the argument references only drops this side's local references after
				// the constructor call has returned.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Every method and constructor ID lookup in TestUserManager resolves against this class;
		/// the first access finds com/facebook/TestUserManager and stores it in java_class_handle,
		/// later accesses reuse the stored handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/TestUserManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are compared with GetType() in every wrapper: for an
		/// exact TestUserManager the call is virtual, for a subclass it is nonvirtual against this
		/// class, so Java's own implementation runs instead of dispatching back into a managed
		/// override that would call the wrapper again.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TestUserManager); }
		}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/method[@name='getTestApplicationId' and count(parameter)=0]"
		public virtual unsafe string TestApplicationId {
			// Links the Java getter to GetGetTestApplicationIdHandler, so a subclass override of
			// this property is what Java sees.
			[Register ("getTestApplicationId", "()Ljava/lang/String;", "GetGetTestApplicationIdHandler")]
			get {
				// First call fills the method ID; later calls skip the lookup.
				if (id_getTestApplicationId == IntPtr.Zero)
					id_getTestApplicationId = JNIEnv.GetMethodID (class_ref, "getTestApplicationId", "()Ljava/lang/String;");
				try {

					// Example: for a class Foo deriving from TestUserManager, GetType() is Foo,
					// not ThresholdType, so the nonvirtual branch runs and looks up the method ID
					// on every call instead of using the cached one. In both branches GetString
					// takes over the returned Java string reference.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTestApplicationId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTestApplicationId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getTestApplicationSecret, created on first use like
		/// cb_getTestApplicationId.
		/// </summary>
		static Delegate cb_getTestApplicationSecret;
#pragma warning disable 0169
		/// <summary>
		/// Returned to the runtime through the Register attribute on TestApplicationSecret; it
		/// builds the delegate once and reuses it.
		/// </summary>
		static Delegate GetGetTestApplicationSecretHandler ()
		{
			if (cb_getTestApplicationSecret == null)
				cb_getTestApplicationSecret = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTestApplicationSecret);
			return cb_getTestApplicationSecret;
		}

		/// <summary>
		/// Java-to-managed entry for getTestApplicationSecret: it reads the managed property, which
		/// may be overridden, and returns it as a new Java string.
		/// </summary>
		static IntPtr n_GetTestApplicationSecret (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Facebook.TestUserManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TestApplicationSecret);
		}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/method[@name='getTestApplicationSecret' and count(parameter)=0]"
		public virtual unsafe string TestApplicationSecret {
			// Ties Java's getTestApplicationSecret to the handler above, following the same
			// binding as TestApplicationId.
			[Register ("getTestApplicationSecret", "()Ljava/lang/String;", "GetGetTestApplicationSecretHandler")]
			get {
				// The method ID is looked up once and cached in its static field.
				if (id_getTestApplicationSecret == IntPtr.Zero)
					id_getTestApplicationSecret = JNIEnv.GetMethodID (class_ref, "getTestApplicationSecret", "()Ljava/lang/String;");
				try {

					// Virtual call for the exact type; for a subclass, a nonvirtual call reaches
					// the Java implementation so a managed override is not re-entered.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTestApplicationSecret), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTestApplicationSecret", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for the one-argument getAccessTokenForPrivateUser, with the signature
		/// (env, this, list) to returned reference.
		/// </summary>
		static Delegate cb_getAccessTokenForPrivateUser_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request from the runtime and reuses it afterwards.
		/// </summary>
		static Delegate GetGetAccessTokenForPrivateUser_Ljava_util_List_Handler ()
		{
			if (cb_getAccessTokenForPrivateUser_Ljava_util_List_ == null)
				cb_getAccessTokenForPrivateUser_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAccessTokenForPrivateUser_Ljava_util_List_);
			return cb_getAccessTokenForPrivateUser_Ljava_util_List_;
		}

		/// <summary>
		/// Wraps the incoming Java list as a managed IList without owning it, calls the possibly
		/// overridden managed method, and converts the resulting AccessToken back into a local
		/// reference for Java to receive.
		/// </summary>
		static IntPtr n_GetAccessTokenForPrivateUser_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.TestUserManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.Collections.Generic.IList<string> permissions = global::Android.Runtime.JavaList<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetAccessTokenForPrivateUser (permissions));
			return __ret;
		}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/method[@name='getAccessTokenForPrivateUser' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("getAccessTokenForPrivateUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;", "GetGetAccessTokenForPrivateUser_Ljava_util_List_Handler")]
		public virtual unsafe global::Xamarin.Facebook.AccessToken GetAccessTokenForPrivateUser (global::System.Collections.Generic.IList<string> permissions)
		{
			// Method ID cached after the first lookup.
			if (id_getAccessTokenForPrivateUser_Ljava_util_List_ == IntPtr.Zero)
				id_getAccessTokenForPrivateUser_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "getAccessTokenForPrivateUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;");
			// Copies the managed permission list into a Java list held as a local reference; the
			// finally block frees it even when the Java call throws.
			IntPtr native_permissions = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (permissions);
			try {
				global::Xamarin.Facebook.AccessToken __ret;
				// The returned Java AccessToken is wrapped with TransferLocalRef, so the managed
				// wrapper owns that reference.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallObjectMethod  (Handle, id_getAccessTokenForPrivateUser_Ljava_util_List_, new JValue (native_permissions)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessTokenForPrivateUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;"), new JValue (native_permissions)), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees only the argument list; the returned token reference is already owned by
				// __ret.
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Callback delegate for the one-argument getAccessTokenForSharedUser overload, kept
		/// separate from the two-argument overload's delegate.
		/// </summary>
		static Delegate cb_getAccessTokenForSharedUser_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the delegate for the one-argument shared-user overload, built once on first
		/// request.
		/// </summary>
		static Delegate GetGetAccessTokenForSharedUser_Ljava_util_List_Handler ()
		{
			if (cb_getAccessTokenForSharedUser_Ljava_util_List_ == null)
				cb_getAccessTokenForSharedUser_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAccessTokenForSharedUser_Ljava_util_List_);
			return cb_getAccessTokenForSharedUser_Ljava_util_List_;
		}

		/// <summary>
		/// Java-to-managed entry for the one-argument overload: the list is borrowed without
		/// ownership and the managed result goes back as a local reference.
		/// </summary>
		static IntPtr n_GetAccessTokenForSharedUser_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_permissions)
		{
			global::Xamarin.Facebook.TestUserManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.Collections.Generic.IList<string> permissions = global::Android.Runtime.JavaList<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetAccessTokenForSharedUser (permissions));
			return __ret;
		}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/method[@name='getAccessTokenForSharedUser' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("getAccessTokenForSharedUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;", "GetGetAccessTokenForSharedUser_Ljava_util_List_Handler")]
		public virtual unsafe global::Xamarin.Facebook.AccessToken GetAccessTokenForSharedUser (global::System.Collections.Generic.IList<string> permissions)
		{
			// The one-argument overload's ID is cached in its own field, since each JNI signature
			// has its own method ID.
			if (id_getAccessTokenForSharedUser_Ljava_util_List_ == IntPtr.Zero)
				id_getAccessTokenForSharedUser_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "getAccessTokenForSharedUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;");
			// Argument list converted to a Java local reference and freed in the finally block.
			IntPtr native_permissions = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (permissions);
			try {
				global::Xamarin.Facebook.AccessToken __ret;
				// Same virtual or nonvirtual choice as the other wrappers, keyed on whether the
				// runtime type is exactly TestUserManager.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallObjectMethod  (Handle, id_getAccessTokenForSharedUser_Ljava_util_List_, new JValue (native_permissions)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessTokenForSharedUser", "(Ljava/util/List;)Lcom/facebook/AccessToken;"), new JValue (native_permissions)), JniHandleOwnership.TransferLocalRef);
				// Returning inside try still runs the finally block, so the list reference is
				// freed after the result is wrapped.
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_permissions);
			}
		}

		/// <summary>
		/// Callback delegate for the two-argument getAccessTokenForSharedUser overload, whose
		/// function type takes one more pointer for the tag string.
		/// </summary>
		static Delegate cb_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the two-argument overload's delegate once and returns the cached one afterwards.
		/// </summary>
		static Delegate GetGetAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_Handler ()
		{
			if (cb_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_ == null)
				cb_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_);
			return cb_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java arguments are read without taking ownership: the list is wrapped and the tag
		/// is copied into a managed string before the managed overload runs.
		/// </summary>
		static IntPtr n_GetAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_permissions, IntPtr native_uniqueUserTag)
		{
			global::Xamarin.Facebook.TestUserManager __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.Collections.Generic.IList<string> permissions = global::Android.Runtime.JavaList<string>.FromJniHandle (native_permissions, JniHandleOwnership.DoNotTransfer);
			string uniqueUserTag = JNIEnv.GetString (native_uniqueUserTag, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetAccessTokenForSharedUser (permissions, uniqueUserTag));
			return __ret;
		}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager']/method[@name='getAccessTokenForSharedUser' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='java.lang.String']]"
		[Register ("getAccessTokenForSharedUser", "(Ljava/util/List;Ljava/lang/String;)Lcom/facebook/AccessToken;", "GetGetAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_Handler")]
		public virtual unsafe global::Xamarin.Facebook.AccessToken GetAccessTokenForSharedUser (global::System.Collections.Generic.IList<string> permissions, string uniqueUserTag)
		{
			// Looks up the two-argument signature ID, different from the one-argument overload's,
			// once and caches it.
			if (id_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_ == IntPtr.Zero)
				id_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getAccessTokenForSharedUser", "(Ljava/util/List;Ljava/lang/String;)Lcom/facebook/AccessToken;");
			// Both arguments become local references before the try block, and both are freed in
			// the finally block after the call.
			IntPtr native_permissions = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (permissions);
			// The tag string gets its own local reference, released alongside the list.
			IntPtr native_uniqueUserTag = JNIEnv.NewString (uniqueUserTag);
			try {
				global::Xamarin.Facebook.AccessToken __ret;
				// Arguments pass in Java parameter order, list first and tag second, to match the
				// signature in the method ID.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallObjectMethod  (Handle, id_getAccessTokenForSharedUser_Ljava_util_List_Ljava_lang_String_, new JValue (native_permissions), new JValue (native_uniqueUserTag)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessTokenForSharedUser", "(Ljava/util/List;Ljava/lang/String;)Lcom/facebook/AccessToken;"), new JValue (native_permissions), new JValue (native_uniqueUserTag)), JniHandleOwnership.TransferLocalRef);
				// The result is wrapped before the finally block frees the two argument
				// references.
				return __ret;
			} finally {
				// Both argument references are freed here, whether the call returned or threw.
				JNIEnv.DeleteLocalRef (native_permissions);
				JNIEnv.DeleteLocalRef (native_uniqueUserTag);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager$Mode']"
		[global::Android.Runtime.Register ("com/facebook/TestUserManager$Mode", DoNotGenerateAcw=true)]
		public sealed class Mode : global::Java.Lang.Enum
		{
			/// <summary>
			/// Cached JNI field ID for the PRIVATE enum constant, filled on the first read of
			/// Private.
			/// </summary>
			static IntPtr PRIVATE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager$Mode']/field[@name='PRIVATE']"
			[Register ("PRIVATE")]
			public static global::Xamarin.Facebook.TestUserManager.Mode Private {
				// Every read fetches the static field from Java again; only the field ID is
				// cached, and GetObject takes over the returned local reference to produce the
				// managed Mode.
				get {
					if (PRIVATE_jfieldId == IntPtr.Zero)
						PRIVATE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRIVATE", "Lcom/facebook/TestUserManager$Mode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PRIVATE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager.Mode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached JNI field ID for the SHARED enum constant, filled on the first read of
			/// Shared.
			/// </summary>
			static IntPtr SHARED_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook']/class[@name='TestUserManager$Mode']/field[@name='SHARED']"
			[Register ("SHARED")]
			public static global::Xamarin.Facebook.TestUserManager.Mode Shared {
				// Same pattern as Private: field ID looked up once against Mode's class_ref, value
				// fetched on every access.
				get {
					if (SHARED_jfieldId == IntPtr.Zero)
						SHARED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHARED", "Lcom/facebook/TestUserManager$Mode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SHARED_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.TestUserManager.Mode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Wraps an existing Java enum constant; the getters above reach it through GetObject.
			/// </summary>
			internal Mode (System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

	/// <summary>
	/// Mode keeps its own class cache for com/facebook/TestUserManager$Mode, separate from
	/// TestUserManager.java_class_handle; the field ID lookups above resolve against it.
	/// </summary>
	internal static new IntPtr java_class_handle;

	/// <summary>
	/// Declared with new so that class_ref inside Mode means this member, pointing field lookups at
	/// the Mode class rather than the outer TestUserManager class.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/facebook/TestUserManager$Mode", ref java_class_handle);
		}
	}

			/// <summary>
			/// Gives the base class the Mode Java class as the class this wrapper binds to.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Pairs with ThresholdClass; Mode is sealed, so GetType() can only be this type.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (TestUserManager.Mode); }
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook']/interface[@name='CallbackManager']"
	[Register ("com/facebook/CallbackManager", "", "Xamarin.Facebook.ICallbackManagerInvoker")]
	public interface ICallbackManager : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='CallbackManager']/method[@name='onActivityResult' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.content.Intent']]"
		[Register ("onActivityResult", "(IILandroid/content/Intent;)Z", "GetOnActivityResult_IILandroid_content_Intent_Handler:Xamarin.Facebook.ICallbackManagerInvoker, Xamarin.Facebook")]
		bool OnActivityResult (int p0, int p1, global::Android.Content.Intent p2);

	}
}

namespace Xamarin.Facebook
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookCallback']"
	[Register ("com/facebook/FacebookCallback", "", "Xamarin.Facebook.IFacebookCallbackInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"RESULT"})]
	public interface IFacebookCallback : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookCallback']/method[@name='onCancel' and count(parameter)=0]"
		[Register ("onCancel", "()V", "GetOnCancelHandler:Xamarin.Facebook.IFacebookCallbackInvoker, Xamarin.Facebook")]
		void OnCancel ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.facebook.FacebookException']]"
		[Register ("onError", "(Lcom/facebook/FacebookException;)V", "GetOnError_Lcom_facebook_FacebookException_Handler:Xamarin.Facebook.IFacebookCallbackInvoker, Xamarin.Facebook")]
		void OnError (global::Xamarin.Facebook.FacebookException p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='RESULT']]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Xamarin.Facebook.IFacebookCallbackInvoker, Xamarin.Facebook")]
		void OnSuccess (global::Java.Lang.Object p0);

	}
}

namespace Xamarin.Facebook
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']"
	[Register ("com/facebook/FacebookDialog", "", "Xamarin.Facebook.IFacebookDialogInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"CONTENT","RESULT"})]
	public interface IFacebookDialog : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='canShow' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("canShow", "(Ljava/lang/Object;)Z", "GetCanShow_Ljava_lang_Object_Handler:Xamarin.Facebook.IFacebookDialogInvoker, Xamarin.Facebook")]
		bool CanShow (global::Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;RESULT&gt;']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_Handler:Xamarin.Facebook.IFacebookDialogInvoker, Xamarin.Facebook")]
		void RegisterCallback (global::Xamarin.Facebook.ICallbackManager p0, global::Xamarin.Facebook.IFacebookCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='registerCallback' and count(parameter)=3 and parameter[1][@type='com.facebook.CallbackManager'] and parameter[2][@type='com.facebook.FacebookCallback&lt;RESULT&gt;'] and parameter[3][@type='int']]"
		[Register ("registerCallback", "(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;I)V", "GetRegisterCallback_Lcom_facebook_CallbackManager_Lcom_facebook_FacebookCallback_IHandler:Xamarin.Facebook.IFacebookDialogInvoker, Xamarin.Facebook")]
		void RegisterCallback (global::Xamarin.Facebook.ICallbackManager p0, global::Xamarin.Facebook.IFacebookCallback p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/interface[@name='FacebookDialog']/method[@name='show' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("show", "(Ljava/lang/Object;)V", "GetShow_Ljava_lang_Object_Handler:Xamarin.Facebook.IFacebookDialogInvoker, Xamarin.Facebook")]
		void Show (global::Java.Lang.Object p0);

	}
}
namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.internal']/interface[@name='DialogFeature']"
	[Register ("com/facebook/internal/DialogFeature", "", "Xamarin.Facebook.Internal.IDialogFeatureInvoker")]
	public interface IDialogFeature : IJavaObject, IDisposable
	{

		/// <summary>
		/// Read-only property bound to Java's getAction; the invoker type named in the Register
		/// attribute forwards calls when the object is implemented in Java.
		/// </summary>
		string Action {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/interface[@name='DialogFeature']/method[@name='getAction' and count(parameter)=0]"
			[Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler:Xamarin.Facebook.Internal.IDialogFeatureInvoker, Xamarin.Facebook")]
			get;
		}

		int MinVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/interface[@name='DialogFeature']/method[@name='getMinVersion' and count(parameter)=0]"
			[Register ("getMinVersion", "()I", "GetGetMinVersionHandler:Xamarin.Facebook.Internal.IDialogFeatureInvoker, Xamarin.Facebook")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/interface[@name='DialogFeature']/method[@name='name' and count(parameter)=0]"
		[Register ("name", "()Ljava/lang/String;", "GetNameHandler:Xamarin.Facebook.Internal.IDialogFeatureInvoker, Xamarin.Facebook")]
		string Name ();

	}
}
namespace Xamarin.Facebook.Login
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.login']/interface[@name='StartActivityDelegate']"
	[Register ("com/facebook/login/StartActivityDelegate", "", "Xamarin.Facebook.Login.IStartActivityDelegateInvoker")]
	public interface IStartActivityDelegate : IJavaObject, IDisposable
	{

		/// <summary>
		/// Bound to getActivityContext and returned as an Android Activity, the same interface that
		/// declares StartActivityForResult.
		/// </summary>
		global::Android.App.Activity ActivityContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/interface[@name='StartActivityDelegate']/method[@name='getActivityContext' and count(parameter)=0]"
			[Register ("getActivityContext", "()Landroid/app/Activity;", "GetGetActivityContextHandler:Xamarin.Facebook.Login.IStartActivityDelegateInvoker, Xamarin.Facebook")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login']/interface[@name='StartActivityDelegate']/method[@name='startActivityForResult' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='int']]"
		[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "GetStartActivityForResult_Landroid_content_Intent_IHandler:Xamarin.Facebook.Login.IStartActivityDelegateInvoker, Xamarin.Facebook")]
		void StartActivityForResult (global::Android.Content.Intent p0, int p1);

	}
}

namespace Xamarin.Facebook.Share
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.share']/interface[@name='ShareBuilder']"
	[Register ("com/facebook/share/ShareBuilder", "", "Xamarin.Facebook.Share.IShareBuilderInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"P","E extends com.facebook.share.ShareBuilder"})]
	public interface IShareBuilder : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share']/interface[@name='ShareBuilder']/method[@name='build' and count(parameter)=0]"
		[Register ("build", "()Ljava/lang/Object;", "GetBuildHandler:Xamarin.Facebook.Share.IShareBuilderInvoker, Xamarin.Facebook")]
		global::Java.Lang.Object Build ();

	}
}

namespace Xamarin.Facebook.Share
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.share']/interface[@name='Sharer']"
	[Register ("com/facebook/share/Sharer", "", "Xamarin.Facebook.Share.ISharerInvoker")]
	public interface ISharer : IJavaObject, IDisposable
	{

		/// <summary>
		/// One C# property joins two Java methods, getShouldFailOnDataError and
		/// setShouldFailOnDataError; the setter's (Z)V signature takes a Java boolean and returns
		/// nothing.
		/// </summary>
		bool ShouldFailOnDataError {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share']/interface[@name='Sharer']/method[@name='getShouldFailOnDataError' and count(parameter)=0]"
			[Register ("getShouldFailOnDataError", "()Z", "GetGetShouldFailOnDataErrorHandler:Xamarin.Facebook.Share.ISharerInvoker, Xamarin.Facebook")]
			get;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share']/interface[@name='Sharer']/method[@name='setShouldFailOnDataError' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShouldFailOnDataError", "(Z)V", "GetSetShouldFailOnDataError_ZHandler:Xamarin.Facebook.Share.ISharerInvoker, Xamarin.Facebook")]
			set;
		}
	}
}

namespace Xamarin.Facebook.Share.Model
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.facebook.share.model']/interface[@name='ShareModelBuilder']"
	[Register ("com/facebook/share/model/ShareModelBuilder", "", "Xamarin.Facebook.Share.Model.IShareModelBuilderInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"P extends com.facebook.share.model.ShareModel","E extends com.facebook.share.model.ShareModelBuilder"})]
	public interface IShareModelBuilder : global::Xamarin.Facebook.Share.IShareBuilder
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/interface[@name='ShareModelBuilder']/method[@name='readFrom' and count(parameter)=1 and parameter[1][@type='P']]"
		[Register ("readFrom", "(Lcom/facebook/share/model/ShareModel;)Lcom/facebook/share/model/ShareModelBuilder;", "GetReadFrom_Lcom_facebook_share_model_ShareModel_Handler:Xamarin.Facebook.Share.Model.IShareModelBuilderInvoker, Xamarin.Facebook")]
		global::Java.Lang.Object ReadFrom (global::Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/interface[@name='ShareModelBuilder']/method[@name='readFrom' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Register ("readFrom", "(Landroid/os/Parcel;)Lcom/facebook/share/model/ShareModelBuilder;", "GetReadFrom_Landroid_os_Parcel_Handler:Xamarin.Facebook.Share.Model.IShareModelBuilderInvoker, Xamarin.Facebook")]
		global::Java.Lang.Object ReadFrom (global::Android.OS.Parcel p0);

	}
}
