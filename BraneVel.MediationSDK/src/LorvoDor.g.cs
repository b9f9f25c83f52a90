#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace BraneVel.MediationSDK {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']"
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/LorvoDor", DoNotGenerateAcw=true)]
	public abstract class LorvoDor : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/lorvodor/mediationsdk/LorvoDor", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LorvoDor); }
		}

		protected LorvoDor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/constructor[@name='LorvoDor' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LorvoDor () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (LorvoDor)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_isInterstitialReady;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='isInterstitialReady' and count(parameter)=0]"
		public static unsafe bool IsInterstitialReady {
			[Register ("isInterstitialReady", "()Z", "GetIsInterstitialReadyHandler")]
			get {
				if (id_isInterstitialReady == IntPtr.Zero)
					id_isInterstitialReady = JNIEnv.GetStaticMethodID (class_ref, "isInterstitialReady", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isInterstitialReady);
				} finally {
				}
			}
		}

		static IntPtr id_isOfferwallAvailable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='isOfferwallAvailable' and count(parameter)=0]"
		public static unsafe bool IsOfferwallAvailable {
			[Register ("isOfferwallAvailable", "()Z", "GetIsOfferwallAvailableHandler")]
			get {
				if (id_isOfferwallAvailable == IntPtr.Zero)
					id_isOfferwallAvailable = JNIEnv.GetStaticMethodID (class_ref, "isOfferwallAvailable", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isOfferwallAvailable);
				} finally {
				}
			}
		}

		static IntPtr id_isRewardedVideoAvailable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='isRewardedVideoAvailable' and count(parameter)=0]"
		public static unsafe bool IsRewardedVideoAvailable {
			[Register ("isRewardedVideoAvailable", "()Z", "GetIsRewardedVideoAvailableHandler")]
			get {
				if (id_isRewardedVideoAvailable == IntPtr.Zero)
					id_isRewardedVideoAvailable = JNIEnv.GetStaticMethodID (class_ref, "isRewardedVideoAvailable", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isRewardedVideoAvailable);
				} finally {
				}
			}
		}

		static IntPtr id_getAdvertiserId_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='getAdvertiserId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAdvertiserId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAdvertiserId (global::Android.Content.Context p0)
		{
			if (id_getAdvertiserId_Landroid_content_Context_ == IntPtr.Zero)
				id_getAdvertiserId_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getAdvertiserId", "(Landroid/content/Context;)Ljava/lang/String;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getAdvertiserId_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_getInterstitialPlacementInfo_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='getInterstitialPlacementInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getInterstitialPlacementInfo", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/model/InterstitialPlacement;", "")]
		public static unsafe global::BraneVel.MediationSDK.Model.InterstitialPlacement GetInterstitialPlacementInfo (string p0)
		{
			if (id_getInterstitialPlacementInfo_Ljava_lang_String_ == IntPtr.Zero)
				id_getInterstitialPlacementInfo_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getInterstitialPlacementInfo", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/model/InterstitialPlacement;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.InterstitialPlacement> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInterstitialPlacementInfo_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_getOfferwallCredits;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='getOfferwallCredits' and count(parameter)=0]"
		[Register ("getOfferwallCredits", "()V", "")]
		public static unsafe void GetOfferwallCredits ()
		{
			if (id_getOfferwallCredits == IntPtr.Zero)
				id_getOfferwallCredits = JNIEnv.GetStaticMethodID (class_ref, "getOfferwallCredits", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_getOfferwallCredits);
			} finally {
			}
		}

		static IntPtr id_getRewardedVideoPlacementInfo_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='getRewardedVideoPlacementInfo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getRewardedVideoPlacementInfo", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/model/Placement;", "")]
		public static unsafe global::BraneVel.MediationSDK.Model.Placement GetRewardedVideoPlacementInfo (string p0)
		{
			if (id_getRewardedVideoPlacementInfo_Ljava_lang_String_ == IntPtr.Zero)
				id_getRewardedVideoPlacementInfo_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getRewardedVideoPlacementInfo", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/model/Placement;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.Placement> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getRewardedVideoPlacementInfo_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_init_Landroid_app_Activity_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='init' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String']]"
		[Register ("init", "(Landroid/app/Activity;Ljava/lang/String;)V", "")]
		public static unsafe void Init (global::Android.App.Activity p0, string p1)
		{
			if (id_init_Landroid_app_Activity_Ljava_lang_String_ == IntPtr.Zero)
				id_init_Landroid_app_Activity_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "init", "(Landroid/app/Activity;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallStaticVoidMethod (class_ref, id_init_Landroid_app_Activity_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_init_Landroid_app_Activity_Ljava_lang_String_arrayLcom_lorvodor_mediationsdk_LorvoDor_AD_UNIT_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='init' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.lorvodor.mediationsdk.LorvoDor.AD_UNIT...']]"
		[Register ("init", "(Landroid/app/Activity;Ljava/lang/String;[Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;)V", "")]
		public static unsafe void Init (global::Android.App.Activity p0, string p1, params global::BraneVel.MediationSDK.LorvoDor.AD_UNIT[] p2)
		{
			if (id_init_Landroid_app_Activity_Ljava_lang_String_arrayLcom_lorvodor_mediationsdk_LorvoDor_AD_UNIT_ == IntPtr.Zero)
				id_init_Landroid_app_Activity_Ljava_lang_String_arrayLcom_lorvodor_mediationsdk_LorvoDor_AD_UNIT_ = JNIEnv.GetStaticMethodID (class_ref, "init", "(Landroid/app/Activity;Ljava/lang/String;[Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				JNIEnv.CallStaticVoidMethod (class_ref, id_init_Landroid_app_Activity_Ljava_lang_String_arrayLcom_lorvodor_mediationsdk_LorvoDor_AD_UNIT_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		static IntPtr id_isInterstitialPlacementCapped_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='isInterstitialPlacementCapped' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isInterstitialPlacementCapped", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsInterstitialPlacementCapped (string p0)
		{
			if (id_isInterstitialPlacementCapped_Ljava_lang_String_ == IntPtr.Zero)
				id_isInterstitialPlacementCapped_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isInterstitialPlacementCapped", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isInterstitialPlacementCapped_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_isRewardedVideoPlacementCapped_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='isRewardedVideoPlacementCapped' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isRewardedVideoPlacementCapped", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsRewardedVideoPlacementCapped (string p0)
		{
			if (id_isRewardedVideoPlacementCapped_Ljava_lang_String_ == IntPtr.Zero)
				id_isRewardedVideoPlacementCapped_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isRewardedVideoPlacementCapped", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isRewardedVideoPlacementCapped_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_loadInterstitial;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='loadInterstitial' and count(parameter)=0]"
		[Register ("loadInterstitial", "()V", "")]
		public static unsafe void LoadInterstitial ()
		{
			if (id_loadInterstitial == IntPtr.Zero)
				id_loadInterstitial = JNIEnv.GetStaticMethodID (class_ref, "loadInterstitial", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_loadInterstitial);
			} finally {
			}
		}

		static IntPtr id_onPause_Landroid_app_Activity_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='onPause' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onPause", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnPause (global::Android.App.Activity p0)
		{
			if (id_onPause_Landroid_app_Activity_ == IntPtr.Zero)
				id_onPause_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID (class_ref, "onPause", "(Landroid/app/Activity;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_onPause_Landroid_app_Activity_, __args);
			} finally {
			}
		}

		static IntPtr id_onResume_Landroid_app_Activity_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='onResume' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onResume", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnResume (global::Android.App.Activity p0)
		{
			if (id_onResume_Landroid_app_Activity_ == IntPtr.Zero)
				id_onResume_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID (class_ref, "onResume", "(Landroid/app/Activity;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_onResume_Landroid_app_Activity_, __args);
			} finally {
			}
		}

		static IntPtr id_removeInterstitialListener;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='removeInterstitialListener' and count(parameter)=0]"
		[Register ("removeInterstitialListener", "()V", "")]
		public static unsafe void RemoveInterstitialListener ()
		{
			if (id_removeInterstitialListener == IntPtr.Zero)
				id_removeInterstitialListener = JNIEnv.GetStaticMethodID (class_ref, "removeInterstitialListener", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_removeInterstitialListener);
			} finally {
			}
		}

		static IntPtr id_removeOfferwallListener;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='removeOfferwallListener' and count(parameter)=0]"
		[Register ("removeOfferwallListener", "()V", "")]
		public static unsafe void RemoveOfferwallListener ()
		{
			if (id_removeOfferwallListener == IntPtr.Zero)
				id_removeOfferwallListener = JNIEnv.GetStaticMethodID (class_ref, "removeOfferwallListener", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_removeOfferwallListener);
			} finally {
			}
		}

		static IntPtr id_removeRewardedVideoListener;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='removeRewardedVideoListener' and count(parameter)=0]"
		[Register ("removeRewardedVideoListener", "()V", "")]
		public static unsafe void RemoveRewardedVideoListener ()
		{
			if (id_removeRewardedVideoListener == IntPtr.Zero)
				id_removeRewardedVideoListener = JNIEnv.GetStaticMethodID (class_ref, "removeRewardedVideoListener", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_removeRewardedVideoListener);
			} finally {
			}
		}

		static IntPtr id_setAge_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setAge' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAge", "(I)V", "")]
		public static unsafe void SetAge (int p0)
		{
			if (id_setAge_I == IntPtr.Zero)
				id_setAge_I = JNIEnv.GetStaticMethodID (class_ref, "setAge", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setAge_I, __args);
			} finally {
			}
		}

		static IntPtr id_setDynamicUserId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setDynamicUserId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setDynamicUserId", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool SetDynamicUserId (string p0)
		{
			if (id_setDynamicUserId_Ljava_lang_String_ == IntPtr.Zero)
				id_setDynamicUserId_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setDynamicUserId", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return JNIEnv.CallStaticBooleanMethod  (class_ref, id_setDynamicUserId_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_setGender_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setGender' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setGender", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetGender (string p0)
		{
			if (id_setGender_Ljava_lang_String_ == IntPtr.Zero)
				id_setGender_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setGender", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setGender_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_setInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_InterstitialListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setInterstitialListener' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.sdk.InterstitialListener']]"
		[Register ("setInterstitialListener", "(Lcom/lorvodor/mediationsdk/sdk/InterstitialListener;)V", "")]
		public static unsafe void SetInterstitialListener (global::BraneVel.MediationSDK.SDK.IInterstitialListener p0)
		{
			if (id_setInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_InterstitialListener_ == IntPtr.Zero)
				id_setInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_InterstitialListener_ = JNIEnv.GetStaticMethodID (class_ref, "setInterstitialListener", "(Lcom/lorvodor/mediationsdk/sdk/InterstitialListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_InterstitialListener_, __args);
			} finally {
			}
		}

		static IntPtr id_setLogListener_Lcom_lorvodor_mediationsdk_logger_LogListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setLogListener' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LogListener']]"
		[Register ("setLogListener", "(Lcom/lorvodor/mediationsdk/logger/LogListener;)V", "")]
		public static unsafe void SetLogListener (global::BraneVel.MediationSDK.Logger.ILogListener p0)
		{
			if (id_setLogListener_Lcom_lorvodor_mediationsdk_logger_LogListener_ == IntPtr.Zero)
				id_setLogListener_Lcom_lorvodor_mediationsdk_logger_LogListener_ = JNIEnv.GetStaticMethodID (class_ref, "setLogListener", "(Lcom/lorvodor/mediationsdk/logger/LogListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setLogListener_Lcom_lorvodor_mediationsdk_logger_LogListener_, __args);
			} finally {
			}
		}

		static IntPtr id_setMediationSegment_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setMediationSegment' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setMediationSegment", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetMediationSegment (string p0)
		{
			if (id_setMediationSegment_Ljava_lang_String_ == IntPtr.Zero)
				id_setMediationSegment_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setMediationSegment", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setMediationSegment_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_setOfferwallListener_Lcom_lorvodor_mediationsdk_sdk_OfferwallListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setOfferwallListener' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.sdk.OfferwallListener']]"
		[Register ("setOfferwallListener", "(Lcom/lorvodor/mediationsdk/sdk/OfferwallListener;)V", "")]
		public static unsafe void SetOfferwallListener (global::BraneVel.MediationSDK.SDK.IOfferwallListener p0)
		{
			if (id_setOfferwallListener_Lcom_lorvodor_mediationsdk_sdk_OfferwallListener_ == IntPtr.Zero)
				id_setOfferwallListener_Lcom_lorvodor_mediationsdk_sdk_OfferwallListener_ = JNIEnv.GetStaticMethodID (class_ref, "setOfferwallListener", "(Lcom/lorvodor/mediationsdk/sdk/OfferwallListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setOfferwallListener_Lcom_lorvodor_mediationsdk_sdk_OfferwallListener_, __args);
			} finally {
			}
		}

		static IntPtr id_setRewardedInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_RewardedInterstitialListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setRewardedInterstitialListener' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.sdk.RewardedInterstitialListener']]"
		[Register ("setRewardedInterstitialListener", "(Lcom/lorvodor/mediationsdk/sdk/RewardedInterstitialListener;)V", "")]
		public static unsafe void SetRewardedInterstitialListener (global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener p0)
		{
			if (id_setRewardedInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_RewardedInterstitialListener_ == IntPtr.Zero)
				id_setRewardedInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_RewardedInterstitialListener_ = JNIEnv.GetStaticMethodID (class_ref, "setRewardedInterstitialListener", "(Lcom/lorvodor/mediationsdk/sdk/RewardedInterstitialListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setRewardedInterstitialListener_Lcom_lorvodor_mediationsdk_sdk_RewardedInterstitialListener_, __args);
			} finally {
			}
		}

		static IntPtr id_setRewardedVideoListener_Lcom_lorvodor_mediationsdk_sdk_RewardedVideoListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setRewardedVideoListener' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.sdk.RewardedVideoListener']]"
		[Register ("setRewardedVideoListener", "(Lcom/lorvodor/mediationsdk/sdk/RewardedVideoListener;)V", "")]
		public static unsafe void SetRewardedVideoListener (global::BraneVel.MediationSDK.SDK.IRewardedVideoListener p0)
		{
			if (id_setRewardedVideoListener_Lcom_lorvodor_mediationsdk_sdk_RewardedVideoListener_ == IntPtr.Zero)
				id_setRewardedVideoListener_Lcom_lorvodor_mediationsdk_sdk_RewardedVideoListener_ = JNIEnv.GetStaticMethodID (class_ref, "setRewardedVideoListener", "(Lcom/lorvodor/mediationsdk/sdk/RewardedVideoListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setRewardedVideoListener_Lcom_lorvodor_mediationsdk_sdk_RewardedVideoListener_, __args);
			} finally {
			}
		}

		static IntPtr id_setUserId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='setUserId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setUserId", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetUserId (string p0)
		{
			if (id_setUserId_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserId_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setUserId", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_setUserId_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_shouldTrackNetworkState_Landroid_content_Context_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='shouldTrackNetworkState' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
		[Register ("shouldTrackNetworkState", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void ShouldTrackNetworkState (global::Android.Content.Context p0, bool p1)
		{
			if (id_shouldTrackNetworkState_Landroid_content_Context_Z == IntPtr.Zero)
				id_shouldTrackNetworkState_Landroid_content_Context_Z = JNIEnv.GetStaticMethodID (class_ref, "shouldTrackNetworkState", "(Landroid/content/Context;Z)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallStaticVoidMethod (class_ref, id_shouldTrackNetworkState_Landroid_content_Context_Z, __args);
			} finally {
			}
		}

		static IntPtr id_showInterstitial;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showInterstitial' and count(parameter)=0]"
		[Register ("showInterstitial", "()V", "")]
		public static unsafe void ShowInterstitial ()
		{
			if (id_showInterstitial == IntPtr.Zero)
				id_showInterstitial = JNIEnv.GetStaticMethodID (class_ref, "showInterstitial", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_showInterstitial);
			} finally {
			}
		}

		static IntPtr id_showInterstitial_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showInterstitial' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("showInterstitial", "(Ljava/lang/String;)V", "")]
		public static unsafe void ShowInterstitial (string p0)
		{
			if (id_showInterstitial_Ljava_lang_String_ == IntPtr.Zero)
				id_showInterstitial_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "showInterstitial", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_showInterstitial_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_showOfferwall;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showOfferwall' and count(parameter)=0]"
		[Register ("showOfferwall", "()V", "")]
		public static unsafe void ShowOfferwall ()
		{
			if (id_showOfferwall == IntPtr.Zero)
				id_showOfferwall = JNIEnv.GetStaticMethodID (class_ref, "showOfferwall", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_showOfferwall);
			} finally {
			}
		}

		static IntPtr id_showOfferwall_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showOfferwall' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("showOfferwall", "(Ljava/lang/String;)V", "")]
		public static unsafe void ShowOfferwall (string p0)
		{
			if (id_showOfferwall_Ljava_lang_String_ == IntPtr.Zero)
				id_showOfferwall_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "showOfferwall", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_showOfferwall_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_showRewardedVideo;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showRewardedVideo' and count(parameter)=0]"
		[Register ("showRewardedVideo", "()V", "")]
		public static unsafe void ShowRewardedVideo ()
		{
			if (id_showRewardedVideo == IntPtr.Zero)
				id_showRewardedVideo = JNIEnv.GetStaticMethodID (class_ref, "showRewardedVideo", "()V");
			try {
				JNIEnv.CallStaticVoidMethod (class_ref, id_showRewardedVideo);
			} finally {
			}
		}

		static IntPtr id_showRewardedVideo_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/method[@name='showRewardedVideo' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("showRewardedVideo", "(Ljava/lang/String;)V", "")]
		public static unsafe void ShowRewardedVideo (string p0)
		{
			if (id_showRewardedVideo_Ljava_lang_String_ == IntPtr.Zero)
				id_showRewardedVideo_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "showRewardedVideo", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallStaticVoidMethod (class_ref, id_showRewardedVideo_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}


		public event global::System.EventHandler InterstitialAdClicked {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdClickedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdClickedHandler -= value); }
		}

		public event global::System.EventHandler InterstitialAdClosed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdClosedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdClosedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.InterstitialAdLoadFailedEventArgs> InterstitialAdLoadFailed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdLoadFailedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdLoadFailedHandler -= value); }
		}

		public event global::System.EventHandler InterstitialAdOpened {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdOpenedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdOpenedHandler -= value); }
		}

		public event global::System.EventHandler InterstitialAdReady {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdReadyHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdReadyHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.InterstitialAdShowFailedEventArgs> InterstitialAdShowFailed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdShowFailedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdShowFailedHandler -= value); }
		}

		public event global::System.EventHandler InterstitialAdShowSucceeded {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor> (ref weak_implementor_SetInterstitialListener, __CreateIInterstitialListenerImplementor, SetInterstitialListener, (__h) => __h.OnInterstitialAdShowSucceededHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor>(ref weak_implementor_SetInterstitialListener, global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor.__IsEmpty, (__v) => SetInterstitialListener (null), (__h) => __h.OnInterstitialAdShowSucceededHandler -= value); }
		}

		WeakReference weak_implementor_SetInterstitialListener;
		BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor __CreateIInterstitialListenerImplementor ()
		{
			return new global::BraneVel.MediationSDK.SDK.IInterstitialListenerImplementor (this);
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.Logger.LogEventArgs> Log {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.Logger.ILogListener, global::BraneVel.MediationSDK.Logger.ILogListenerImplementor> (ref weak_implementor_SetLogListener, __CreateILogListenerImplementor, SetLogListener, (__h) => __h.Handler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.Logger.ILogListener, global::BraneVel.MediationSDK.Logger.ILogListenerImplementor>(ref weak_implementor_SetLogListener, global::BraneVel.MediationSDK.Logger.ILogListenerImplementor.__IsEmpty, (__v) => SetLogListener (null), (__h) => __h.Handler -= value); }
		}

		WeakReference weak_implementor_SetLogListener;
		BraneVel.MediationSDK.Logger.ILogListenerImplementor __CreateILogListenerImplementor ()
		{
			return new global::BraneVel.MediationSDK.Logger.ILogListenerImplementor (this);
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.GetOfferwallCreditsFailedEventArgs> GetOfferwallCreditsFailed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnGetOfferwallCreditsFailedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnGetOfferwallCreditsFailedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.OfferwallAdCreditedEventArgs> OfferwallAdCredited {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnOfferwallAdCreditedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnOfferwallAdCreditedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.OfferwallAvailableEventArgs> OfferwallAvailable {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnOfferwallAvailableHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnOfferwallAvailableHandler -= value); }
		}

		public event global::System.EventHandler OfferwallClosed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnOfferwallClosedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnOfferwallClosedHandler -= value); }
		}

		public event global::System.EventHandler OfferwallOpened {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnOfferwallOpenedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnOfferwallOpenedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.OfferwallShowFailedEventArgs> OfferwallShowFailed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor> (ref weak_implementor_SetOfferwallListener, __CreateIOfferwallListenerImplementor, SetOfferwallListener, (__h) => __h.OnOfferwallShowFailedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor>(ref weak_implementor_SetOfferwallListener, global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor.__IsEmpty, (__v) => SetOfferwallListener (null), (__h) => __h.OnOfferwallShowFailedHandler -= value); }
		}

		WeakReference weak_implementor_SetOfferwallListener;
		BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor __CreateIOfferwallListenerImplementor ()
		{
			return new global::BraneVel.MediationSDK.SDK.IOfferwallListenerImplementor (this);
		}

		public event global::System.EventHandler RewardedInterstitial {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener, global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerImplementor> (ref weak_implementor_SetRewardedInterstitialListener, __CreateIRewardedInterstitialListenerImplementor, SetRewardedInterstitialListener, (__h) => __h.Handler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener, global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerImplementor>(ref weak_implementor_SetRewardedInterstitialListener, global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerImplementor.__IsEmpty, (__v) => SetRewardedInterstitialListener (null), (__h) => __h.Handler -= value); }
		}

		WeakReference weak_implementor_SetRewardedInterstitialListener;
		BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerImplementor __CreateIRewardedInterstitialListenerImplementor ()
		{
			return new global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerImplementor (this);
		}

		public event global::System.EventHandler RewardedVideoAdClosed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdClosedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdClosedHandler -= value); }
		}

		public event global::System.EventHandler RewardedVideoAdEnded {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdEndedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdEndedHandler -= value); }
		}

		public event global::System.EventHandler RewardedVideoAdOpened {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdOpenedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdOpenedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.RewardedVideoAdRewardedEventArgs> RewardedVideoAdRewarded {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdRewardedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdRewardedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.RewardedVideoAdShowFailedEventArgs> RewardedVideoAdShowFailed {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdShowFailedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdShowFailedHandler -= value); }
		}

		public event global::System.EventHandler RewardedVideoAdStarted {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAdStartedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAdStartedHandler -= value); }
		}

		public event global::System.EventHandler<global::BraneVel.MediationSDK.SDK.RewardedVideoAvailabilityChangedEventArgs> RewardedVideoAvailabilityChanged {
			add { global::Java.Interop.EventHelper.AddEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor> (ref weak_implementor_SetRewardedVideoListener, __CreateIRewardedVideoListenerImplementor, SetRewardedVideoListener, (__h) => __h.OnRewardedVideoAvailabilityChangedHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::BraneVel.MediationSDK.SDK.IRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor>(ref weak_implementor_SetRewardedVideoListener, global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor.__IsEmpty, (__v) => SetRewardedVideoListener (null), (__h) => __h.OnRewardedVideoAvailabilityChangedHandler -= value); }
		}

		WeakReference weak_implementor_SetRewardedVideoListener;
		BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor __CreateIRewardedVideoListenerImplementor ()
		{
			return new global::BraneVel.MediationSDK.SDK.IRewardedVideoListenerImplementor (this);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']"
		[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/LorvoDor$AD_UNIT", DoNotGenerateAcw=true)]
		public sealed class AD_UNIT : global::Java.Lang.Enum {
			internal new static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/lorvodor/mediationsdk/LorvoDor$AD_UNIT", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (AD_UNIT); }
			}

			internal AD_UNIT (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;", "")]
			public static unsafe global::BraneVel.MediationSDK.LorvoDor.AD_UNIT ValueOf (string p0)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.LorvoDor.AD_UNIT> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			static IntPtr INTERSTITIAL_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']/field[@name='INTERSTITIAL']"
			[Register ("INTERSTITIAL")]
			public static global::BraneVel.MediationSDK.LorvoDor.AD_UNIT Interstitial {
				get {
					if (INTERSTITIAL_jfieldId == IntPtr.Zero)
						INTERSTITIAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INTERSTITIAL", "Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.LorvoDor.AD_UNIT> (JNIEnv.GetStaticObjectField (class_ref, INTERSTITIAL_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr OFFERWALL_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']/field[@name='OFFERWALL']"
			[Register ("OFFERWALL")]
			public static global::BraneVel.MediationSDK.LorvoDor.AD_UNIT Offerwall {
				get {
					if (OFFERWALL_jfieldId == IntPtr.Zero)
						OFFERWALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OFFERWALL", "Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.LorvoDor.AD_UNIT> (JNIEnv.GetStaticObjectField (class_ref, OFFERWALL_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr REWARDED_VIDEO_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']/field[@name='REWARDED_VIDEO']"
			[Register ("REWARDED_VIDEO")]
			public static global::BraneVel.MediationSDK.LorvoDor.AD_UNIT RewardedVideo {
				get {
					if (REWARDED_VIDEO_jfieldId == IntPtr.Zero)
						REWARDED_VIDEO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "REWARDED_VIDEO", "Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.LorvoDor.AD_UNIT> (JNIEnv.GetStaticObjectField (class_ref, REWARDED_VIDEO_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']/class[@name='AD_UNIT']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;", "")]
			public static unsafe global::BraneVel.MediationSDK.LorvoDor.AD_UNIT[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;");
				try {
					return (global::BraneVel.MediationSDK.LorvoDor.AD_UNIT[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::BraneVel.MediationSDK.LorvoDor.AD_UNIT));
				} finally {
				}
			}

		}
	}
}

#pragma warning restore 1591
