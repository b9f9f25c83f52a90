/*
 * Exposes the static checks of the Java class com/facebook/internal/Validate to managed code
 * through JNI. The class reference and each method ID are looked up once and kept in static
 * fields, so later calls go straight to the JNI call. HasAppID and HasClientToken return the Java
 * string result as a managed string. RunningOnUiThread and SdkInitialized call void Java methods
 * and return nothing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Xamarin.Facebook.Internal {
	[global::Android.Runtime.RegisterAttribute ("com/facebook/internal/Validate", DoNotGenerateAcw=true)]
	public sealed class Validate : global::Java.Lang.Object {
		/// <summary>
		/// Filled in by FindClass on first use of class_ref, so later accesses reuse the same class
		/// reference.
		/// </summary>
		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// The ref argument lets FindClass store the handle in java_class_handle on the
				// first call and return the stored one afterwards.
				return JNIEnv.FindClass ("com/facebook/internal/Validate", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Validate); }
		}

		/// <summary>
		/// Wraps an existing Java object, and transfer decides whether this wrapper takes over that
		/// reference.
		/// </summary>
		internal Validate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer){}

		static IntPtr id_ctor;
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe Validate ()
											: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set by the base constructor means the Java object exists, so no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs a Java object of its own registered class, so the
				// cached id_ctor, which belongs to Validate, cannot be used for it.
				if (GetType () != typeof (Validate)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor ID is looked up on first construction only, and the zero check
				// marks it as not yet resolved.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_hasAppID;
		[global::Android.Runtime.RegisterAttribute ("hasAppID", "()Ljava/lang/String;", "")]
		public static unsafe string HasAppID ()
		{
			if (id_hasAppID == IntPtr.Zero)
				id_hasAppID = JNIEnv.GetStaticMethodID (class_ref, "hasAppID", "()Ljava/lang/String;");
			try {
				// TransferLocalRef hands the returned local reference to GetString, which releases
				// it after copying the text, so repeated calls do not pile up local references.
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_hasAppID), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_hasClientToken;
		[global::Android.Runtime.RegisterAttribute ("hasClientToken", "()Ljava/lang/String;", "")]
		public static unsafe string HasClientToken ()
		{
			if (id_hasClientToken == IntPtr.Zero)
				id_hasClientToken = JNIEnv.GetStaticMethodID (class_ref, "hasClientToken", "()Ljava/lang/String;");
			try {
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_hasClientToken), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.RegisterAttribute ("runningOnUiThread", "()V", "")]
		public static unsafe void RunningOnUiThread ()
		{
			if (id_runningOnUiThread == IntPtr.Zero)
				id_runningOnUiThread = JNIEnv.GetStaticMethodID (class_ref, "runningOnUiThread", "()V");
			try {
				JNIEnv.CallStaticVoidMethod  (class_ref, id_runningOnUiThread);
			} finally {
			}
		}

		[global::Android.Runtime.RegisterAttribute ("sdkInitialized", "()V", "")]
		public static unsafe void SdkInitialized ()
		{
			if (id_sdkInitialized == IntPtr.Zero)
				id_sdkInitialized = JNIEnv.GetStaticMethodID (class_ref, "sdkInitialized", "()V");
			try {
				JNIEnv.CallStaticVoidMethod  (class_ref, id_sdkInitialized);
			} finally {
			}
		}

		/// <summary>
		/// Each field holds the JNI method ID whose Java name and signature its name spells out,
		/// and stays zero until first lookup.
		/// </summary>
		static IntPtr id_checkCustomTabRedirectActivity_Landroid_content_Context_;
		static IntPtr id_checkCustomTabRedirectActivity_Landroid_content_Context_Z;
		static IntPtr id_containsNoNullOrEmpty_Ljava_util_Collection_Ljava_lang_String_;
		static IntPtr id_containsNoNulls_Ljava_util_Collection_Ljava_lang_String_;
		static IntPtr id_hasContentProvider_Landroid_content_Context_;
		static IntPtr id_hasCustomTabRedirectActivity_Landroid_content_Context_;
		static IntPtr id_hasFacebookActivity_Landroid_content_Context_;
		static IntPtr id_hasFacebookActivity_Landroid_content_Context_Z;
		static IntPtr id_hasInternetPermissions_Landroid_content_Context_;
		static IntPtr id_hasInternetPermissions_Landroid_content_Context_Z;
		static IntPtr id_notEmpty_Ljava_util_Collection_Ljava_lang_String_;
		static IntPtr id_notEmptyAndContainsNoNulls_Ljava_util_Collection_Ljava_lang_String_;
		static IntPtr id_notNull_Ljava_lang_Object_Ljava_lang_String_;
		static IntPtr id_notNullOrEmpty_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_oneOf_Ljava_lang_Object_Ljava_lang_String_arrayLjava_lang_Object_;
		static IntPtr id_runningOnUiThread;
		static IntPtr id_sdkInitialized;
	}
}
