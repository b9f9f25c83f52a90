/*
 * Makes calls into Java for three Utility callback invokers. Each method resolves its method ID
 * once, packs its single argument into a JValue and calls the wrapped Java object through JNI.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal {

	// The invokers' calls into Java; their JNI callbacks and method ID fields are in Utility.cs.
	public sealed partial class Utility {

		internal partial class IGraphMeRequestWithCacheCallbackInvoker {

			public unsafe void OnFailure (global::Xamarin.Facebook.FacebookException p0)
			{
				if (id_onFailure_Lcom_facebook_FacebookException_ == IntPtr.Zero)
					id_onFailure_Lcom_facebook_FacebookException_ = JNIEnv.GetMethodID (class_ref, "onFailure", "(Lcom/facebook/FacebookException;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Handle is read through the Java.Lang.Object base, so the call goes to the
				// wrapped Java callback. Invokers always call virtually.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFailure_Lcom_facebook_FacebookException_, __args);
			}

			public unsafe void OnSuccess (global::Org.Json.JSONObject p0)
			{
				if (id_onSuccess_Lorg_json_JSONObject_ == IntPtr.Zero)
					id_onSuccess_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Lorg/json/JSONObject;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The JSONObject goes to Java as its wrapper's handle.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSuccess_Lorg_json_JSONObject_, __args);
			}
		}

		internal partial class IMapperInvoker {

			public unsafe global::Java.Lang.Object Apply (global::Java.Lang.Object p0)
			{
				if (id_apply_Ljava_lang_Object_ == IntPtr.Zero)
					id_apply_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "apply", "(Ljava/lang/Object;)Ljava/lang/Object;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The result is wrapped as a general Java.Lang.Object that takes ownership of the
				// local reference. A null Java result becomes null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_apply_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
			}
		}

		internal partial class IPredicateInvoker {

			public unsafe bool Apply (global::Java.Lang.Object p0)
			{
				// The field name matches IMapperInvoker's, but this one holds the ID for the
				// boolean-returning signature. Each class must keep its own static, because one ID
				// is not valid for the other signature.
				if (id_apply_Ljava_lang_Object_ == IntPtr.Zero)
					id_apply_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "apply", "(Ljava/lang/Object;)Z");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_apply_Ljava_lang_Object_, __args);
			}
		}
	}
}
