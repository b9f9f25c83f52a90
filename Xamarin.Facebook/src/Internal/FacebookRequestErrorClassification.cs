/*
 * Gives managed code access to a Java object that sorts request errors into FacebookRequestError
 * categories, by forwarding every call over JNI to the Java class
 * FacebookRequestErrorClassification. There is no public constructor, so instances come from the
 * static DefaultErrorClassification property or from CreateFromJSON. An instance exposes three
 * maps from an Integer key to a collection of Integer values, a Classify method that turns an
 * error code, sub-code and transient flag into a Category, and GetRecoveryMessage for a Category.
 * Each JNI method ID is looked up on first use and kept in a static field, and every lookup relies
 * on class_ref to find the Java class.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']"
	[global::Android.Runtime.Register ("com/facebook/internal/FacebookRequestErrorClassification", DoNotGenerateAcw=true)]
	public sealed class FacebookRequestErrorClassification : global::Java.Lang.Object {

		/// <summary>
		/// Error codes mirrored from the Java class's static fields of the same registered names,
		/// so managed code can compare against them without a JNI call; being const, their values
		/// are compiled into the code that uses them.
		/// </summary>
		[Register ("EC_APP_TOO_MANY_CALLS")]
		public const int EcAppTooManyCalls = 4;

		[Register ("EC_INVALID_SESSION")]
		public const int EcInvalidSession = 102;

		[Register ("EC_INVALID_TOKEN")]
		public const int EcInvalidToken = 190;

		[Register ("EC_RATE")]
		public const int EcRate = 9;

		[Register ("EC_SERVICE_UNAVAILABLE")]
		public const int EcServiceUnavailable = 2;

		[Register ("EC_TOO_MANY_USER_ACTION_CALLS")]
		public const int EcTooManyUserActionCalls = 341;

		[Register ("EC_USER_TOO_MANY_CALLS")]
		public const int EcUserTooManyCalls = 17;

		/// <summary>
		/// String keys under the same registered names in the Java class; as constants they are
		/// plain managed strings and are never read through JNI.
		/// </summary>
		[Register ("KEY_LOGIN_RECOVERABLE")]
		public const string KeyLoginRecoverable = "login_recoverable";

		[Register ("KEY_NAME")]
		public const string KeyName = "name";

		[Register ("KEY_OTHER")]
		public const string KeyOther = "other";

		[Register ("KEY_RECOVERY_MESSAGE")]
		public const string KeyRecoveryMessage = "recovery_message";

		[Register ("KEY_TRANSIENT")]
		public const string KeyTransient = "transient";

		/// <summary>
		/// Holds the Java class reference once found; new hides the base class field so this
		/// wrapper caches its own class instead of sharing another type's.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Finds the Java class on the first read and stores it in java_class_handle, so later
		/// reads reuse the cached handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/FacebookRequestErrorClassification", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// managed type this wrapper stands for; Classify and GetRecoveryMessage compare GetType()
		/// with ThresholdType before choosing how to call Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookRequestErrorClassification); }
		}

		/// <summary>
		/// Wraps an existing Java reference, with transfer saying whether this wrapper takes over
		/// that reference; GetObject uses it to turn the handles returned by
		/// DefaultErrorClassification and CreateFromJSON into managed objects.
		/// </summary>
		internal FacebookRequestErrorClassification (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Zero until the getter first runs, then reused for every later read.
		/// </summary>
		static IntPtr id_getDefaultErrorClassification;
		public static Xamarin.Facebook.Internal.FacebookRequestErrorClassification DefaultErrorClassification {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='getDefaultErrorClassification' and count(parameter)=0]"
			[Register ("getDefaultErrorClassification", "()Lcom/facebook/internal/FacebookRequestErrorClassification;", "GetGetDefaultErrorClassificationHandler")]
			get {
				if (id_getDefaultErrorClassification == IntPtr.Zero)
					id_getDefaultErrorClassification = JNIEnv.GetStaticMethodID (class_ref, "getDefaultErrorClassification", "()Lcom/facebook/internal/FacebookRequestErrorClassification;");
				try {

					// Calls the Java static getter on every read; TransferLocalRef hands the local
					// reference the call returns over to GetObject, which takes care of releasing
					// it.
					return Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.FacebookRequestErrorClassification> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDefaultErrorClassification), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getLoginRecoverableErrors;
		/// <summary>
		/// Instance getter, so the call goes to this object's Handle rather than to class_ref; the
		/// keys are Java Integer objects, so lookups need Java.Lang.Integer keys and not plain
		/// ints.
		/// </summary>
		public System.Collections.Generic.IDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>> LoginRecoverableErrors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='getLoginRecoverableErrors' and count(parameter)=0]"
			[Register ("getLoginRecoverableErrors", "()Ljava/util/Map;", "GetGetLoginRecoverableErrorsHandler")]
			get {
				if (id_getLoginRecoverableErrors == IntPtr.Zero)
					id_getLoginRecoverableErrors = JNIEnv.GetMethodID (class_ref, "getLoginRecoverableErrors", "()Ljava/util/Map;");
				try {

					return Android.Runtime.JavaDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getLoginRecoverableErrors), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getOtherErrors;
		/// <summary>
		/// Same pattern as LoginRecoverableErrors, reading getOtherErrors through its own cached
		/// method ID.
		/// </summary>
		public System.Collections.Generic.IDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>> OtherErrors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='getOtherErrors' and count(parameter)=0]"
			[Register ("getOtherErrors", "()Ljava/util/Map;", "GetGetOtherErrorsHandler")]
			get {
				if (id_getOtherErrors == IntPtr.Zero)
					id_getOtherErrors = JNIEnv.GetMethodID (class_ref, "getOtherErrors", "()Ljava/util/Map;");
				try {

					return Android.Runtime.JavaDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getOtherErrors), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getTransientErrors;
		/// <summary>
		/// Same pattern for getTransientErrors; none of the three map getters keeps its result,
		/// each read calls into Java again.
		/// </summary>
		public System.Collections.Generic.IDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>> TransientErrors {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='getTransientErrors' and count(parameter)=0]"
			[Register ("getTransientErrors", "()Ljava/util/Map;", "GetGetTransientErrorsHandler")]
			get {
				if (id_getTransientErrors == IntPtr.Zero)
					id_getTransientErrors = JNIEnv.GetMethodID (class_ref, "getTransientErrors", "()Ljava/util/Map;");
				try {

					return Android.Runtime.JavaDictionary<Java.Lang.Integer, System.Collections.Generic.ICollection<Java.Lang.Integer>>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getTransientErrors), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Passes the two codes and the flag as JValue arguments in the order the signature (IIZ)
		/// requires: int, int, boolean. The Java method decides the Category; this wrapper only
		/// converts the returned reference into the managed Category type.
		/// </summary>
		static IntPtr id_classify_IIZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='classify' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("classify", "(IIZ)Lcom/facebook/FacebookRequestError$Category;", "")]
		public unsafe Xamarin.Facebook.FacebookRequestError.Category Classify (int errorCode, int subErrorCode, bool isTransient)
		{
			if (id_classify_IIZ == IntPtr.Zero)
				id_classify_IIZ = JNIEnv.GetMethodID (class_ref, "classify", "(IIZ)Lcom/facebook/FacebookRequestError$Category;");
			Xamarin.Facebook.FacebookRequestError.Category __rm;
			if (GetType () == ThresholdType)
				__rm = Java.Lang.Object.GetObject<Xamarin.Facebook.FacebookRequestError.Category> (JNIEnv.CallObjectMethod (Handle, id_classify_IIZ, new JValue (errorCode), new JValue (subErrorCode), new JValue (isTransient)), JniHandleOwnership.TransferLocalRef);
			else
				__rm = Java.Lang.Object.GetObject<Xamarin.Facebook.FacebookRequestError.Category> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "classify", "(IIZ)Lcom/facebook/FacebookRequestError$Category;"), new JValue (errorCode), new JValue (subErrorCode), new JValue (isTransient)), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Static factory: the JSONArray is passed by its Java handle and the Java method builds
		/// the classification from it; the result is wrapped the same way as
		/// DefaultErrorClassification.
		/// </summary>
		static IntPtr id_createFromJSON_Lorg_json_JSONArray_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='createFromJSON' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
		[Register ("createFromJSON", "(Lorg/json/JSONArray;)Lcom/facebook/internal/FacebookRequestErrorClassification;", "")]
		public static unsafe Xamarin.Facebook.Internal.FacebookRequestErrorClassification CreateFromJSON (Org.Json.JSONArray array)
		{
			if (id_createFromJSON_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_createFromJSON_Lorg_json_JSONArray_ = JNIEnv.GetStaticMethodID (class_ref, "createFromJSON", "(Lorg/json/JSONArray;)Lcom/facebook/internal/FacebookRequestErrorClassification;");
			Xamarin.Facebook.Internal.FacebookRequestErrorClassification __rm = Java.Lang.Object.GetObject<Xamarin.Facebook.Internal.FacebookRequestErrorClassification> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createFromJSON_Lorg_json_JSONArray_, new JValue (array)), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

		/// <summary>
		/// Passes the Category wrapper's Java handle; JNIEnv.GetString turns the returned
		/// java.lang.String into a managed string and, with TransferLocalRef, releases the local
		/// reference.
		/// </summary>
		static IntPtr id_getRecoveryMessage_Lcom_facebook_FacebookRequestError_Category_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='FacebookRequestErrorClassification']/method[@name='getRecoveryMessage' and count(parameter)=1 and parameter[1][@type='com.facebook.FacebookRequestError.Category']]"
		[Register ("getRecoveryMessage", "(Lcom/facebook/FacebookRequestError$Category;)Ljava/lang/String;", "")]
		public unsafe string GetRecoveryMessage (Xamarin.Facebook.FacebookRequestError.Category category)
		{
			if (id_getRecoveryMessage_Lcom_facebook_FacebookRequestError_Category_ == IntPtr.Zero)
				id_getRecoveryMessage_Lcom_facebook_FacebookRequestError_Category_ = JNIEnv.GetMethodID (class_ref, "getRecoveryMessage", "(Lcom/facebook/FacebookRequestError$Category;)Ljava/lang/String;");
			string __rm;
			if (GetType () == ThresholdType)
				__rm = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getRecoveryMessage_Lcom_facebook_FacebookRequestError_Category_, new JValue (category)), JniHandleOwnership.TransferLocalRef);
			else
				__rm = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRecoveryMessage", "(Lcom/facebook/FacebookRequestError$Category;)Ljava/lang/String;"), new JValue (category)), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}

	}
}
