/*
 * Exposes the Java GraphUtil class to managed code: three static calls that return a JSONObject
 * built by Java from string arguments (one also takes a JSONObject), one static call that returns
 * a bool for a JSONObject, and a public constructor. Each string argument becomes a Java string
 * local reference just before its call, and that reference is deleted right after the call
 * returns. JSONObject arguments go across as their existing handles. Static method IDs are looked
 * up through class_ref on first use and kept in static fields.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']"
	[global::Android.Runtime.Register ("com/facebook/internal/GraphUtil", DoNotGenerateAcw=true)]
	public class GraphUtil : global::Java.Lang.Object {
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/GraphUtil", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tell the base Java.Lang.Object which Java class and managed type this wrapper stands
		/// for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GraphUtil); }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a Java object.
		/// </summary>
		protected GraphUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']/constructor[@name='GraphUtil' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public GraphUtil ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

				// A managed subclass is created from its own registered Java type with the ()V
				// signature, so the Java object matches the managed subclass.
				if (GetType () != typeof (GraphUtil)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// SetHandle binds the new Java object before FinishCreateInstance runs its
				// constructor; the constructor ID is cached on first use.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_createOpenGraphActionForPost_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']/method[@name='createOpenGraphActionForPost' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createOpenGraphActionForPost", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject CreateOpenGraphActionForPost (string graphNodeId)
		{
			if (id_createOpenGraphActionForPost_Ljava_lang_String_ == IntPtr.Zero)
				id_createOpenGraphActionForPost_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createOpenGraphActionForPost", "(Ljava/lang/String;)Lorg/json/JSONObject;");
			// graphNodeId becomes a Java string before the call; the JSONObject result is wrapped
			// with TransferLocalRef.
			IntPtr native_graphNodeId = JNIEnv.NewString (graphNodeId);
			Org.Json.JSONObject __rm = Java.Lang.Object.GetObject<Org.Json.JSONObject> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createOpenGraphActionForPost_Ljava_lang_String_, new JValue (native_graphNodeId)), JniHandleOwnership.TransferLocalRef);
			// Deleted only after the call returns, since Java reads the string during the call;
			// deleting it keeps local references from piling up when this is called many times in
			// one native frame.
			JNIEnv.DeleteLocalRef (native_graphNodeId);
			return __rm;
		}

		static IntPtr id_createOpenGraphObjectForPost_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']/method[@name='createOpenGraphObjectForPost' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("createOpenGraphObjectForPost", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject CreateOpenGraphObjectForPost (string type)
		{
			// Same conversion and cleanup as CreateOpenGraphActionForPost, with its own cached
			// method ID.
			if (id_createOpenGraphObjectForPost_Ljava_lang_String_ == IntPtr.Zero)
				id_createOpenGraphObjectForPost_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createOpenGraphObjectForPost", "(Ljava/lang/String;)Lorg/json/JSONObject;");
			IntPtr native_type = JNIEnv.NewString (type);
			Org.Json.JSONObject __rm = Java.Lang.Object.GetObject<Org.Json.JSONObject> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createOpenGraphObjectForPost_Ljava_lang_String_, new JValue (native_type)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_type);
			return __rm;
		}

		static IntPtr id_createOpenGraphObjectForPost_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']/method[@name='createOpenGraphObjectForPost' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='org.json.JSONObject'] and parameter[7][@type='java.lang.String']]"
		[Register ("createOpenGraphObjectForPost", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject CreateOpenGraphObjectForPost (string type, string title, string imageUrl, string url, string description, Org.Json.JSONObject objectProperties, string id)
		{
			if (id_createOpenGraphObjectForPost_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Ljava_lang_String_ == IntPtr.Zero)
				id_createOpenGraphObjectForPost_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createOpenGraphObjectForPost", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;Ljava/lang/String;)Lorg/json/JSONObject;");
			// Six strings are converted here and passed in signature order together with
			// objectProperties, which goes by its own handle; the JValue order must match the
			// signature string exactly, because JNI does not check argument types.
			IntPtr native_type = JNIEnv.NewString (type);
			IntPtr native_title = JNIEnv.NewString (title);
			IntPtr native_imageUrl = JNIEnv.NewString (imageUrl);
			IntPtr native_url = JNIEnv.NewString (url);
			IntPtr native_description = JNIEnv.NewString (description);
			IntPtr native_id = JNIEnv.NewString (id);
			Org.Json.JSONObject __rm = Java.Lang.Object.GetObject<Org.Json.JSONObject> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createOpenGraphObjectForPost_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lorg_json_JSONObject_Ljava_lang_String_, new JValue (native_type), new JValue (native_title), new JValue (native_imageUrl), new JValue (native_url), new JValue (native_description), new JValue (objectProperties), new JValue (native_id)), JniHandleOwnership.TransferLocalRef);
			// Each of the six string references created above is deleted after the call;
			// objectProperties is not, because its reference belongs to the managed JSONObject
			// wrapper.
			JNIEnv.DeleteLocalRef (native_type);
			JNIEnv.DeleteLocalRef (native_title);
			JNIEnv.DeleteLocalRef (native_imageUrl);
			JNIEnv.DeleteLocalRef (native_url);
			JNIEnv.DeleteLocalRef (native_description);
			JNIEnv.DeleteLocalRef (native_id);
			return __rm;
		}

		static IntPtr id_isOpenGraphObjectForPost_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='GraphUtil']/method[@name='isOpenGraphObjectForPost' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("isOpenGraphObjectForPost", "(Lorg/json/JSONObject;)Z", "")]
		public static unsafe bool IsOpenGraphObjectForPost (Org.Json.JSONObject @object)
		{
			if (id_isOpenGraphObjectForPost_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_isOpenGraphObjectForPost_Lorg_json_JSONObject_ = JNIEnv.GetStaticMethodID (class_ref, "isOpenGraphObjectForPost", "(Lorg/json/JSONObject;)Z");
			// The jboolean result comes back directly as bool, so no reference needs releasing.
			bool __rm = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isOpenGraphObjectForPost_Lorg_json_JSONObject_, new JValue (@object));
			return __rm;
		}

	}
}
