/*
 * Wraps a Java interstitial placement so C# code can create one and read its id, name and
 * availability settings through JNI. Each getter caches its JNI method ID in a static field on
 * first use. It then calls Java virtually for this exact type, or nonvirtually for a managed
 * subclass. The Get…Handler and n_… pairs carry calls the other way, letting Java calls on a
 * managed subclass reach its C# overrides. Getters call through Handle, so a constructor must have
 * set it first.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Java.Lang;

namespace BraneVel.MediationSDK.Model
{
    /// <summary>
    /// DoNotGenerateAcw=true means no Java wrapper class is emitted for this type; it binds to the
    /// existing Java class named here.
    /// </summary>
    [Register ("com/lorvodor/mediationsdk/model/InterstitialPlacement", DoNotGenerateAcw=true)]
    public class InterstitialPlacement : Java.Lang.Object
    {
        /// <summary>
        /// Zero until class_ref is first read; FindClass then stores the class reference here, and
        /// later reads reuse it.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/lorvodor/mediationsdk/model/InterstitialPlacement", ref java_class_handle);
            }
        }

        /// <summary>
        /// Getters compare GetType() with ThresholdType, and for subclasses call the Java method
        /// through ThresholdClass without virtual dispatch.
        /// </summary>
        protected override IntPtr ThresholdClass { 
            get { return class_ref; }
        }
        protected override Type ThresholdType { 
            get { return typeof (InterstitialPlacement); }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists; transfer decides whether
        /// this wrapper takes over javaReference.
        /// </summary>
        protected InterstitialPlacement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_ctor_ILjava_lang_String_Lcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_;
        [Register (".ctor", "(ILjava/lang/String;Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", "")]
        public unsafe InterstitialPlacement (int p0, string p1, PlacementAvailabilitySettings p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means the Java object already exists and this wrapper is being
            // attached to it, so no second Java instance is created.
            if (Handle != IntPtr.Zero)
                return;

            // p1 becomes a JNI local reference, which the finally block deletes whether creation
            // succeeds or throws.
            var native_p1 = JNIEnv.NewString (p1);
            try {
                // The JValues must follow the signature's order of int, String, settings; a
                // mismatch would pass wrong types to the Java constructor.
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (p2);
                // A managed subclass is created from its own Java type so that Java calls reach
                // its overrides; the cached base constructor ID below is not used on this path.
                if (GetType() != typeof (InterstitialPlacement)) {
                            SetHandle (
                                JNIEnv.StartCreateInstance (GetType (), "(ILjava/lang/String;Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", __args),
                                JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "(ILjava/lang/String;Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", __args);
                    return;
                }

                if (id_ctor_ILjava_lang_String_Lcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_ == IntPtr.Zero)
                    id_ctor_ILjava_lang_String_Lcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_ = JNIEnv.GetMethodID (class_ref, "<init>", "(ILjava/lang/String;Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V");
                // TransferLocalRef gives the new local reference to this wrapper;
                // FinishCreateInstance then runs the Java constructor with the same arguments.
                SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_ILjava_lang_String_Lcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_, __args),
                JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_ILjava_lang_String_Lcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_, __args);
            } finally {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        static Delegate cb_getPlacementAvailabilitySettings;
#pragma warning disable 0169
        /// <summary>
        /// Creates the callback delegate on first use and returns the cached one afterwards; the
        /// runtime finds this method by the name in the property's Register attribute.
        /// </summary>
        static Delegate GetGetPlacementAvailabilitySettingsHandler ()
        {
            if (cb_getPlacementAvailabilitySettings == null)
                cb_getPlacementAvailabilitySettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPlacementAvailabilitySettings);
            return cb_getPlacementAvailabilitySettings;
        }

        static IntPtr n_GetPlacementAvailabilitySettings (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer finds the wrapper for the Java this without taking the reference,
            // which stays with the calling Java frame.
            global::BraneVel.MediationSDK.Model.InterstitialPlacement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.InterstitialPlacement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The property read runs any C# override, and its result goes back to Java as a new
            // local reference.
            return JNIEnv.ToLocalJniHandle (__obj.PlacementAvailabilitySettings);
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementAvailabilitySettings;
        public virtual unsafe global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings PlacementAvailabilitySettings {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='InterstitialPlacement']/method[@name='getPlacementAvailabilitySettings' and count(parameter)=0]"
            [Register ("getPlacementAvailabilitySettings", "()Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;", "GetGetPlacementAvailabilitySettingsHandler")]
            get {
                if (id_getPlacementAvailabilitySettings == IntPtr.Zero)
                    id_getPlacementAvailabilitySettings = JNIEnv.GetMethodID (class_ref, "getPlacementAvailabilitySettings", "()Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;");
                // Example: a C# subclass overrides PlacementAvailabilitySettings and returns
                // base's value. A Java call to getPlacementAvailabilitySettings runs
                // n_GetPlacementAvailabilitySettings, which reads the override. Base then finds
                // GetType() != ThresholdType and calls the Java method nonvirtually, so control
                // stops in Java instead of looping back into the override. That branch looks up
                // its method ID on each call rather than using the cached one.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (JNIEnv.CallObjectMethod  (Handle, id_getPlacementAvailabilitySettings), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPlacementAvailabilitySettings", "()Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getPlacementId;
#pragma warning disable 0169
        static Delegate GetGetPlacementIdHandler ()
        {
            if (cb_getPlacementId == null)
                cb_getPlacementId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPlacementId);
            return cb_getPlacementId;
        }

        static int n_GetPlacementId (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.InterstitialPlacement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.InterstitialPlacement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __obj.PlacementId;
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementId;
        public virtual unsafe int PlacementId {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='InterstitialPlacement']/method[@name='getPlacementId' and count(parameter)=0]"
            [Register ("getPlacementId", "()I", "GetGetPlacementIdHandler")]
            get {
                if (id_getPlacementId == IntPtr.Zero)
                    id_getPlacementId = JNIEnv.GetMethodID (class_ref, "getPlacementId", "()I");
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getPlacementId);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPlacementId", "()I"));
            }
        }

        static Delegate cb_getPlacementName;
#pragma warning disable 0169
        static Delegate GetGetPlacementNameHandler ()
        {
            if (cb_getPlacementName == null)
                cb_getPlacementName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPlacementName);
            return cb_getPlacementName;
        }

        static IntPtr n_GetPlacementName (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.InterstitialPlacement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.InterstitialPlacement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed name, override included, is returned to Java as a new Java string.
            return JNIEnv.NewString (__obj.PlacementName);
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementName;
        public virtual unsafe string PlacementName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='InterstitialPlacement']/method[@name='getPlacementName' and count(parameter)=0]"
            [Register ("getPlacementName", "()Ljava/lang/String;", "GetGetPlacementNameHandler")]
            get {
                if (id_getPlacementName == IntPtr.Zero)
                    id_getPlacementName = JNIEnv.GetMethodID (class_ref, "getPlacementName", "()Ljava/lang/String;");
                // GetString copies the Java string into .NET and, through TransferLocalRef,
                // releases the local reference Java returned.
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPlacementName), JniHandleOwnership.TransferLocalRef);
                else
                    return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPlacementName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
