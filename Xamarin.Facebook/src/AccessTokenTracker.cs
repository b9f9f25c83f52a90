/*
 * Forwards two Java methods through JNI: the receiver's onReceive, which a managed subclass can
 * override, and the tracker's abstract onCurrentAccessTokenChanged, which the invoker calls on a
 * tracker created in Java. Each call resolves its method id once, packs its arguments into a stack
 * buffer and calls through the object's handle.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	// The bound methods whose JNI callbacks are in Xamarin.Facebook.cs.
	public abstract partial class AccessTokenTracker {

		public partial class CurrentAccessTokenBroadcastReceiver {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker.CurrentAccessTokenBroadcastReceiver']/method[@name='onReceive' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
			[Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler")]
			public override unsafe void OnReceive (global::Android.Content.Context p0, global::Android.Content.Intent p1)
			{
				// The id is resolved against the bound class, so the cached value stays valid for
				// instances of any subclass.
				if (id_onReceive_Landroid_content_Context_Landroid_content_Intent_ == IntPtr.Zero)
					id_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// When this object is exactly the bound type, a virtual call lets Java dispatch to
				// any Java override. For a managed subclass the call is non-virtual to the Java
				// implementation, so a base call from a managed override does not loop back into
				// that override. The id for that branch is looked up on every call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onReceive_Landroid_content_Context_Landroid_content_Intent_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V"), __args);
			}
		}
	}

	internal partial class AccessTokenTrackerInvoker {

		/// <summary>
		/// Calls the Java subclass's onCurrentAccessTokenChanged; the invoker's type is its
		/// ThresholdType, so the call is always virtual.
		/// </summary>
		[Register ("onCurrentAccessTokenChanged", "(Lcom/facebook/AccessToken;Lcom/facebook/AccessToken;)V", "GetOnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_Handler")]
		protected override unsafe void OnCurrentAccessTokenChanged (global::Xamarin.Facebook.AccessToken p0, global::Xamarin.Facebook.AccessToken p1)
		{
			if (id_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ == IntPtr.Zero)
				id_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ = JNIEnv.GetMethodID (class_ref, "onCurrentAccessTokenChanged", "(Lcom/facebook/AccessToken;Lcom/facebook/AccessToken;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_, __args);
		}
	}
}
