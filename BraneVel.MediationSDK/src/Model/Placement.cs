/*
 * Gives C# access to a Java placement carrying an id, a name, a reward amount and name, and
 * availability settings, built from the five constructor arguments. The public constructor creates
 * the Java object through JNI, while the protected one wraps a Java object that already exists.
 * Each property getter looks up its Java method ID once, caches it statically and reads the value
 * from the Java object. The paired Get…Handler and n_… members let Java calls on a managed
 * subclass reach its C# overrides. Every getter calls through Handle, so the handle must be set
 * before any property is read.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Java.Lang;

namespace BraneVel.MediationSDK.Model
{
    [Register ("com/lorvodor/mediationsdk/model/Placement", DoNotGenerateAcw=true)]
    public class Placement : Java.Lang.Object
    {
        /// <summary>
        /// Filled in by JNIEnv.FindClass on the first read of class_ref and reused after that; zero
        /// means the class has not been looked up yet.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/lorvodor/mediationsdk/model/Placement", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell each getter which Java class holds the base
        /// implementation and which managed type may call it virtually.
        /// </summary>
        protected override IntPtr ThresholdClass { 
            get { return class_ref; }
        }
        protected override Type ThresholdType { 
            get { return typeof (Placement); }
        }

        /// <summary>
        /// Entry point for wrapping an existing Java object; transfer decides whether this wrapper
        /// takes ownership of javaReference.
        /// </summary>
        protected Placement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static IntPtr id_ctor_ILjava_lang_String_Ljava_lang_String_ILcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_;
        [Register (".ctor", "(ILjava/lang/String;Ljava/lang/String;ILcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", "")]
        public unsafe Placement (int p0, string p1, string p2, int p3, PlacementAvailabilitySettings p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when the handle is already set, which happens when the Java object was
            // created first and this constructor runs to attach the managed peer.
            if (Handle != IntPtr.Zero)
                return;

            // p1 and p2 each become a JNI local reference; both are deleted in the finally block,
            // so neither leaks if the Java constructor throws.
            var native_p1 = JNIEnv.NewString (p1);
            var native_p2 = JNIEnv.NewString (p2);
            try {
                // Five JValues in signature order: p0 and p3 as ints, the two strings in between,
                // then p4 as an object reference.
                JValue* __args = stackalloc JValue [5];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                __args [3] = new JValue (p3);
                __args [4] = new JValue (p4);
                // A managed subclass is created through its own Java type so Java sees its
                // overrides; only an exact Placement uses the cached constructor ID below.
                if (GetType() != typeof (Placement)) {
                            SetHandle (
                                JNIEnv.StartCreateInstance (GetType (), "(ILjava/lang/String;Ljava/lang/String;ILcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", __args),
                                JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "(ILjava/lang/String;Ljava/lang/String;ILcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V", __args);
                    return;
                }

                // The constructor's method ID is found once and stored statically.
                if (id_ctor_ILjava_lang_String_Ljava_lang_String_ILcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_ == IntPtr.Zero)
                    id_ctor_ILjava_lang_String_Ljava_lang_String_ILcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_ = JNIEnv.GetMethodID (class_ref, "<init>", "(ILjava/lang/String;Ljava/lang/String;ILcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;)V");
                // The new local reference passes to this wrapper with TransferLocalRef, so the
                // wrapper owns it; FinishCreateInstance then runs the Java constructor with the
                // same five arguments.
                SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_ILjava_lang_String_Ljava_lang_String_ILcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_, __args),
                JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_ILjava_lang_String_Ljava_lang_String_ILcom_lorvodor_mediationsdk_model_PlacementAvailabilitySettings_, __args);
            } finally {
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
            }
        }

        static Delegate cb_getPlacementAvailabilitySettings;
#pragma warning disable 0169
        /// <summary>
        /// Builds the JNI callback for getPlacementAvailabilitySettings once, then returns the
        /// cached delegate; the runtime reaches it through the handler name in the Register
        /// attribute.
        /// </summary>
        static Delegate GetGetPlacementAvailabilitySettingsHandler ()
        {
            if (cb_getPlacementAvailabilitySettings == null)
                cb_getPlacementAvailabilitySettings = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPlacementAvailabilitySettings);
            return cb_getPlacementAvailabilitySettings;
        }

        static IntPtr n_GetPlacementAvailabilitySettings (IntPtr jnienv, IntPtr native__this)
        {
            // The Java this is resolved to its managed wrapper without taking ownership, so the
            // caller's reference is left intact.
            global::BraneVel.MediationSDK.Model.Placement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.Placement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__obj.PlacementAvailabilitySettings);
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementAvailabilitySettings;
        public virtual unsafe global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings PlacementAvailabilitySettings {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='Placement']/method[@name='getPlacementAvailabilitySettings' and count(parameter)=0]"
            [Register ("getPlacementAvailabilitySettings", "()Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;", "GetGetPlacementAvailabilitySettingsHandler")]
            get {
                if (id_getPlacementAvailabilitySettings == IntPtr.Zero)
                    id_getPlacementAvailabilitySettings = JNIEnv.GetMethodID (class_ref, "getPlacementAvailabilitySettings", "()Lcom/lorvodor/mediationsdk/model/PlacementAvailabilitySettings;");
                // Calls Java virtually for an exact Placement. A subclass instead calls the Java
                // implementation nonvirtually through ThresholdClass, so base calls from an
                // override stop at Java rather than dispatching back into C#. That branch looks up
                // the method ID on every call.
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
            global::BraneVel.MediationSDK.Model.Placement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.Placement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __obj.PlacementId;
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementId;
        public virtual unsafe int PlacementId {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='Placement']/method[@name='getPlacementId' and count(parameter)=0]"
            [Register ("getPlacementId", "()I", "GetGetPlacementIdHandler")]
            get {
                if (id_getPlacementId == IntPtr.Zero)
                    id_getPlacementId = JNIEnv.GetMethodID (class_ref, "getPlacementId", "()I");
                // Worked path for a subclass that overrides PlacementId and calls base: Java's
                // getPlacementId goes through n_GetPlacementId to the override. base.PlacementId
                // then takes the nonvirtual branch, because GetType() differs from
                // typeof(Placement), and the Java value comes back without recursion.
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
            global::BraneVel.MediationSDK.Model.Placement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.Placement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed string is turned into a new Java string as the callback's return value.
            return JNIEnv.NewString (__obj.PlacementName);
        }
#pragma warning restore 0169

        static IntPtr id_getPlacementName;
        public virtual unsafe string PlacementName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='Placement']/method[@name='getPlacementName' and count(parameter)=0]"
            [Register ("getPlacementName", "()Ljava/lang/String;", "GetGetPlacementNameHandler")]
            get {
                if (id_getPlacementName == IntPtr.Zero)
                    id_getPlacementName = JNIEnv.GetMethodID (class_ref, "getPlacementName", "()Ljava/lang/String;");
                // GetString converts the returned Java string and, because of TransferLocalRef,
                // releases its local reference.
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPlacementName), JniHandleOwnership.TransferLocalRef);
                else
                    return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPlacementName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getRewardAmount;
#pragma warning disable 0169
        /// <summary>
        /// Same lazy, cached delegate pattern as the other handlers, here for an int-returning
        /// getter.
        /// </summary>
        static Delegate GetGetRewardAmountHandler ()
        {
            if (cb_getRewardAmount == null)
                cb_getRewardAmount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRewardAmount);
            return cb_getRewardAmount;
        }

        static int n_GetRewardAmount (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.Placement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.Placement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reading RewardAmount here runs any C# override of the property.
            return __obj.RewardAmount;
        }
#pragma warning restore 0169

        static IntPtr id_getRewardAmount;
        public virtual unsafe int RewardAmount {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='Placement']/method[@name='getRewardAmount' and count(parameter)=0]"
            [Register ("getRewardAmount", "()I", "GetGetRewardAmountHandler")]
            get {
                if (id_getRewardAmount == IntPtr.Zero)
                    id_getRewardAmount = JNIEnv.GetMethodID (class_ref, "getRewardAmount", "()I");
                // Int result: CallIntMethod for an exact Placement, or a nonvirtual Java call for
                // subclasses.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getRewardAmount);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardAmount", "()I"));
            }
        }

        static Delegate cb_getRewardName;
#pragma warning disable 0169
        static Delegate GetGetRewardNameHandler ()
        {
            if (cb_getRewardName == null)
                cb_getRewardName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRewardName);
            return cb_getRewardName;
        }

        static IntPtr n_GetRewardName (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.Placement __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.Placement> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Any override of RewardName is read, and its value is returned to Java as a new
            // string.
            return JNIEnv.NewString (__obj.RewardName);
        }
#pragma warning restore 0169

        static IntPtr id_getRewardName;
        public virtual unsafe string RewardName {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='Placement']/method[@name='getRewardName' and count(parameter)=0]"
            [Register ("getRewardName", "()Ljava/lang/String;", "GetGetRewardNameHandler")]
            get {
                if (id_getRewardName == IntPtr.Zero)
                    id_getRewardName = JNIEnv.GetMethodID (class_ref, "getRewardName", "()Ljava/lang/String;");
                // The method ID is cached on first read; the Java string result is copied into
                // .NET and its local reference freed.
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRewardName), JniHandleOwnership.TransferLocalRef);
                else
                    return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
