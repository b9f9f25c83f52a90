/*
 * Exposes the Java class com.facebook.internal.ServerProtocol to C#. It provides string constants
 * for dialog and fallback-dialog parameter names and values, and static properties and one static
 * method that forward to Java through JNI. Every Java member is reached through the class
 * reference from class_ref. Each member's field or method ID is looked up on first use and kept in
 * a static IntPtr for later calls. Results come back as local JNI references and are passed to
 * string or wrapper conversions that take them over. The constructors either wrap an existing Java
 * object or create a new one through the no-argument Java constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']"
	[global::Android.Runtime.Register ("com/facebook/internal/ServerProtocol", DoNotGenerateAcw=true)]
	public sealed class ServerProtocol : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_CANCEL_URI']"
		[Register ("DIALOG_CANCEL_URI")]
		public const string DialogCancelUri = "fbconnect://cancel";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_ACCESS_TOKEN']"
		[Register ("DIALOG_PARAM_ACCESS_TOKEN")]
		public const string DialogParamAccessToken = "access_token";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_APP_ID']"
		[Register ("DIALOG_PARAM_APP_ID")]
		public const string DialogParamAppId = "app_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_AUTH_TYPE']"
		[Register ("DIALOG_PARAM_AUTH_TYPE")]
		public const string DialogParamAuthType = "auth_type";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_CLIENT_ID']"
		[Register ("DIALOG_PARAM_CLIENT_ID")]
		public const string DialogParamClientId = "client_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_DEFAULT_AUDIENCE']"
		[Register ("DIALOG_PARAM_DEFAULT_AUDIENCE")]
		public const string DialogParamDefaultAudience = "default_audience";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_DISPLAY']"
		[Register ("DIALOG_PARAM_DISPLAY")]
		public const string DialogParamDisplay = "display";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_DISPLAY_TOUCH']"
		[Register ("DIALOG_PARAM_DISPLAY_TOUCH")]
		public const string DialogParamDisplayTouch = "touch";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_E2E']"
		[Register ("DIALOG_PARAM_E2E")]
		public const string DialogParamE2e = "e2e";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_LEGACY_OVERRIDE']"
		[Register ("DIALOG_PARAM_LEGACY_OVERRIDE")]
		public const string DialogParamLegacyOverride = "legacy_override";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_REDIRECT_URI']"
		[Register ("DIALOG_PARAM_REDIRECT_URI")]
		public const string DialogParamRedirectUri = "redirect_uri";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_RESPONSE_TYPE']"
		[Register ("DIALOG_PARAM_RESPONSE_TYPE")]
		public const string DialogParamResponseType = "response_type";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_RETURN_SCOPES']"
		[Register ("DIALOG_PARAM_RETURN_SCOPES")]
		public const string DialogParamReturnScopes = "return_scopes";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_SCOPE']"
		[Register ("DIALOG_PARAM_SCOPE")]
		public const string DialogParamScope = "scope";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_SDK_VERSION']"
		[Register ("DIALOG_PARAM_SDK_VERSION")]
		public const string DialogParamSdkVersion = "sdk";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PARAM_STATE']"
		[Register ("DIALOG_PARAM_STATE")]
		public const string DialogParamState = "state";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_PATH']"
		[Register ("DIALOG_PATH")]
		public const string DialogPath = "dialog/";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_REDIRECT_URI']"
		[Register ("DIALOG_REDIRECT_URI")]
		public const string DialogRedirectUri = "fbconnect://success";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_REREQUEST_AUTH_TYPE']"
		[Register ("DIALOG_REREQUEST_AUTH_TYPE")]
		public const string DialogRerequestAuthType = "rerequest";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_RESPONSE_TYPE_TOKEN_AND_SIGNED_REQUEST']"
		[Register ("DIALOG_RESPONSE_TYPE_TOKEN_AND_SIGNED_REQUEST")]
		public const string DialogResponseTypeTokenAndSignedRequest = "token,signed_request";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='DIALOG_RETURN_SCOPES_TRUE']"
		[Register ("DIALOG_RETURN_SCOPES_TRUE")]
		public const string DialogReturnScopesTrue = "true";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_DISPLAY_VALUE_TOUCH']"
		[Register ("FALLBACK_DIALOG_DISPLAY_VALUE_TOUCH")]
		public const string FallbackDialogDisplayValueTouch = "touch";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_APP_ID']"
		[Register ("FALLBACK_DIALOG_PARAM_APP_ID")]
		public const string FallbackDialogParamAppId = "app_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_BRIDGE_ARGS']"
		[Register ("FALLBACK_DIALOG_PARAM_BRIDGE_ARGS")]
		public const string FallbackDialogParamBridgeArgs = "bridge_args";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_KEY_HASH']"
		[Register ("FALLBACK_DIALOG_PARAM_KEY_HASH")]
		public const string FallbackDialogParamKeyHash = "android_key_hash";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_METHOD_ARGS']"
		[Register ("FALLBACK_DIALOG_PARAM_METHOD_ARGS")]
		public const string FallbackDialogParamMethodArgs = "method_args";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_METHOD_RESULTS']"
		[Register ("FALLBACK_DIALOG_PARAM_METHOD_RESULTS")]
		public const string FallbackDialogParamMethodResults = "method_results";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='FALLBACK_DIALOG_PARAM_VERSION']"
		[Register ("FALLBACK_DIALOG_PARAM_VERSION")]
		public const string FallbackDialogParamVersion = "version";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='GRAPH_API_VERSION']"
		[Register ("GRAPH_API_VERSION")]
		public const string GraphApiVersion = "v2.6";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='errorConnectionFailure']"
		[Register ("errorConnectionFailure")]
		public const string ErrorConnectionFailure = "CONNECTION_FAILURE";
		/// <summary>
		/// Cached JNI field ID for the Java static field errorsProxyAuthDisabled. IntPtr.Zero means
		/// it has not been looked up yet. The string constants above are compile-time values, but
		/// this collection is read from Java on every access.
		/// </summary>
		static IntPtr errorsProxyAuthDisabled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='errorsProxyAuthDisabled']"
		[Register ("errorsProxyAuthDisabled")]
		public static global::System.Collections.ICollection ErrorsProxyAuthDisabled {
			get {
				// The field ID is resolved only on the first access; later reads reuse it. The
				// lookup needs class_ref, so the Java class is resolved first.
				if (errorsProxyAuthDisabled_jfieldId == IntPtr.Zero)
					errorsProxyAuthDisabled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "errorsProxyAuthDisabled", "Ljava/util/Collection;");
				// Reads the current value of the Java static field as a new local reference. The
				// property always reflects the Java side and holds no managed copy of its own.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, errorsProxyAuthDisabled_jfieldId);
				// TransferLocalRef gives the local reference to the returned ICollection. The
				// getter therefore does not delete it.
				return global::Android.Runtime.JavaCollection.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached JNI field ID for the Java static field errorsUserCanceled. It is filled lazily in
		/// the same way as errorsProxyAuthDisabled_jfieldId.
		/// </summary>
		static IntPtr errorsUserCanceled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/field[@name='errorsUserCanceled']"
		[Register ("errorsUserCanceled")]
		public static global::System.Collections.ICollection ErrorsUserCanceled {
			get {
				// The lookup-once pattern matches ErrorsProxyAuthDisabled. Only the field name
				// differs; the descriptor Ljava/util/Collection; must match the Java field's type.
				if (errorsUserCanceled_jfieldId == IntPtr.Zero)
					errorsUserCanceled_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "errorsUserCanceled", "Ljava/util/Collection;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, errorsUserCanceled_jfieldId);
				// The returned collection takes over the local reference from the field read.
				return global::Android.Runtime.JavaCollection.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the cached Java class handle that JNIEnv.FindClass fills through the ref
		/// parameter. Zero until the class is first needed.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Every field ID, method ID and static call in this class goes through this
				// property. So the Java class is found once and reused by all members.
				return JNIEnv.FindClass ("com/facebook/internal/ServerProtocol", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the Java class this wrapper stands for. It is the same
		/// handle that the static members use.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the managed type to pair with ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ServerProtocol); }
		}

		/// <summary>
		/// Wraps an existing Java object handle. transfer tells the base class whether to take
		/// over, copy or leave that reference.
		/// </summary>
		internal ServerProtocol (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI method ID for the static Java getter getAPIVersion. Zero until the first read
		/// of APIVersion.
		/// </summary>
		static IntPtr id_getAPIVersion;
		public static string APIVersion {
			[Register ("getAPIVersion", "()Ljava/lang/String;", "GetGetAPIVersionHandler")]
			get {
				// The method ID is looked up once with the descriptor ()Ljava/lang/String;,
				// meaning no arguments and a String result.
				if (id_getAPIVersion == IntPtr.Zero)
					id_getAPIVersion = JNIEnv.GetStaticMethodID (class_ref, "getAPIVersion", "()Ljava/lang/String;");
				try {
					// The static call returns a local reference to a Java String. GetString
					// converts it to a managed string and, with TransferLocalRef, takes over that
					// reference.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getAPIVersion), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached JNI method ID for the static Java getter getDialogAuthority. Filled on the first
		/// read of DialogAuthority.
		/// </summary>
		static IntPtr id_getDialogAuthority;
		public static string DialogAuthority {
			[Register ("getDialogAuthority", "()Ljava/lang/String;", "GetGetDialogAuthorityHandler")]
			get {
				if (id_getDialogAuthority == IntPtr.Zero)
					id_getDialogAuthority = JNIEnv.GetStaticMethodID (class_ref, "getDialogAuthority", "()Ljava/lang/String;");
				try {
					// Same call-and-convert path as APIVersion. The Java String's local reference
					// is handed to GetString.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getDialogAuthority), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached JNI method ID for the Java no-argument constructor &lt;init&gt; with descriptor
		/// ()V.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/constructor[@name='ServerProtocol' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ServerProtocol () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is given IntPtr.Zero. A non-zero Handle here means a Java
			// object is already attached, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (ServerProtocol)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor ID is resolved once on class_ref and reused by later instances.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// Starts creating the Java object and stores its reference as this wrapper's
				// Handle. The handle is set before FinishCreateInstance, which needs it to run the
				// constructor.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object allocated above. The object is usable
				// from Java only after this step.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached JNI method ID for the static Java getter getGraphUrlBase. It is resolved on the
		/// first read of GraphUrlBase.
		/// </summary>
		static IntPtr id_getGraphUrlBase;
		public static string GraphUrlBase {
			[Register ("getGraphUrlBase", "()Ljava/lang/String;", "GetGetGraphUrlBaseHandler")]
			get {
				if (id_getGraphUrlBase == IntPtr.Zero)
					id_getGraphUrlBase = JNIEnv.GetStaticMethodID (class_ref, "getGraphUrlBase", "()Ljava/lang/String;");
				try {
					// The Java String result is turned into a managed string, and its local
					// reference is released through TransferLocalRef.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getGraphUrlBase), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached JNI method ID for the static Java getter getGraphVideoUrlBase. It is resolved on
		/// the first read of GraphVideoUrlBase.
		/// </summary>
		static IntPtr id_getGraphVideoUrlBase;
		public static string GraphVideoUrlBase {
			[Register ("getGraphVideoUrlBase", "()Ljava/lang/String;", "GetGetGraphVideoUrlBaseHandler")]
			get {
				if (id_getGraphVideoUrlBase == IntPtr.Zero)
					id_getGraphVideoUrlBase = JNIEnv.GetStaticMethodID (class_ref, "getGraphVideoUrlBase", "()Ljava/lang/String;");
				try {
					// Same path as GraphUrlBase, only the Java method differs.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getGraphVideoUrlBase), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached JNI method ID for the static Java method
		/// getQueryParamsForPlatformActivityIntentWebFallback(String, int, Bundle). Zero until the
		/// method is first called.
		/// </summary>
		static IntPtr id_getQueryParamsForPlatformActivityIntentWebFallback_Ljava_lang_String_ILandroid_os_Bundle_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='ServerProtocol']/method[@name='getQueryParamsForPlatformActivityIntentWebFallback' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='android.os.Bundle']]"
		[Register ("getQueryParamsForPlatformActivityIntentWebFallback", "(Ljava/lang/String;ILandroid/os/Bundle;)Landroid/os/Bundle;", "")]
		public static unsafe global::Android.OS.Bundle GetQueryParamsForPlatformActivityIntentWebFallback (string p0, int p1, global::Android.OS.Bundle p2)
		{
			// The descriptor lists String, int and Bundle in that order and returns a Bundle. It
			// must match the Java method exactly for the lookup to succeed.
			if (id_getQueryParamsForPlatformActivityIntentWebFallback_Ljava_lang_String_ILandroid_os_Bundle_ == IntPtr.Zero)
				id_getQueryParamsForPlatformActivityIntentWebFallback_Ljava_lang_String_ILandroid_os_Bundle_ = JNIEnv.GetStaticMethodID (class_ref, "getQueryParamsForPlatformActivityIntentWebFallback", "(Ljava/lang/String;ILandroid/os/Bundle;)Landroid/os/Bundle;");
			// Creates a Java copy of p0 as a new local reference. This method owns that reference
			// and must delete it after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Three argument slots on the stack, one for each parameter in the descriptor. Their
			// order must match the Java signature, or Java would read the wrong types.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			// The int is passed by value, so there is nothing to release for this slot.
			__args [1] = new JValue (p1);
			// The Bundle is passed through its existing handle. Unlike p0, it creates no new local
			// reference to delete afterward.
			__args [2] = new JValue (p2);
			// Calls the Java method and wraps the returned Bundle. With TransferLocalRef, the
			// wrapper takes over the result's local reference.
			global::Android.OS.Bundle __ret = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getQueryParamsForPlatformActivityIntentWebFallback_Ljava_lang_String_ILandroid_os_Bundle_, __args), JniHandleOwnership.TransferLocalRef);
			// The string reference is deleted only after the call returns, because Java reads it
			// during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
	}
}
