/*
 * Wraps Java availability settings: whether capping, pacing and delivery are enabled, the capping
 * and pacing values, and the capping type. The only constructor takes an existing JNI reference,
 * so these objects come from wrapping Java instances, such as those returned by the placement
 * classes' PlacementAvailabilitySettings getters. Each getter caches its JNI method ID in a static
 * field on first use. It then calls the Java method virtually for this exact type, or nonvirtually
 * through ThresholdClass for a managed subclass. The Get…Handler and n_… pairs let Java calls on a
 * subclass reach the C# overrides; bool and int callbacks return values directly, while the
 * capping type goes back as a JNI reference.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Java.Lang;

namespace BraneVel.MediationSDK.Model
{
    [Register ("com/lorvodor/mediationsdk/model/PlacementAvailabilitySettings", DoNotGenerateAcw=true)]
    public class PlacementAvailabilitySettings : Java.Lang.Object
    {
        /// <summary>
        /// Stays zero until class_ref's first read, when FindClass stores the class reference here
        /// for later reads.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/lorvodor/mediationsdk/model/PlacementAvailabilitySettings", ref java_class_handle);
            }
        }

        /// <summary>
        /// Together these identify the Java class and managed type that each getter uses to choose
        /// between virtual and nonvirtual Java calls.
        /// </summary>
        protected override IntPtr ThresholdClass { 
            get { return class_ref; }
        }
        protected override Type ThresholdType { 
            get { return typeof (PlacementAvailabilitySettings); }
        }

        /// <summary>
        /// Takes ownership of javaReference or not, according to transfer; GetObject builds
        /// wrappers for Java settings objects through this constructor.
        /// </summary>
        protected PlacementAvailabilitySettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static Delegate cb_getCappingType;
#pragma warning disable 0169
        /// <summary>
        /// Creates the delegate on the first call and caches it; the runtime finds this method by
        /// the handler name given in CappingType's Register attribute.
        /// </summary>
        static Delegate GetGetCappingTypeHandler ()
        {
            if (cb_getCappingType == null)
                cb_getCappingType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCappingType);
            return cb_getCappingType;
        }

        static IntPtr n_GetCappingType (IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the Java this to its managed wrapper with DoNotTransfer, leaving the
            // caller's reference untouched.
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The capping type, possibly from a C# override, is returned to Java as a new local
            // reference.
            return JNIEnv.ToLocalJniHandle (__obj.CappingType);
        }
#pragma warning restore 0169

        static IntPtr id_getCappingType;
        public virtual unsafe global::BraneVel.MediationSDK.Model.PlacementCappingType CappingType {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='getCappingType' and count(parameter)=0]"
            [Register ("getCappingType", "()Lcom/lorvodor/mediationsdk/model/PlacementCappingType;", "GetGetCappingTypeHandler")]
            get {
                if (id_getCappingType == IntPtr.Zero)
                    id_getCappingType = JNIEnv.GetMethodID (class_ref, "getCappingType", "()Lcom/lorvodor/mediationsdk/model/PlacementCappingType;");
                // For an exact PlacementAvailabilitySettings the call dispatches virtually in
                // Java. Otherwise the nonvirtual call reaches the Java implementation directly, so
                // an override calling base does not re-enter itself through n_GetCappingType.
                // GetObject with TransferLocalRef wraps the result and takes over its local
                // reference.
                if (GetType () == ThresholdType)
                    return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.PlacementCappingType> (JNIEnv.CallObjectMethod  (Handle, id_getCappingType), JniHandleOwnership.TransferLocalRef);
                else
                    return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Model.PlacementCappingType> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCappingType", "()Lcom/lorvodor/mediationsdk/model/PlacementCappingType;")), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getCappingValue;
#pragma warning disable 0169
        static Delegate GetGetCappingValueHandler ()
        {
            if (cb_getCappingValue == null)
                cb_getCappingValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCappingValue);
            return cb_getCappingValue;
        }

        static int n_GetCappingValue (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the possibly overridden CappingValue to Java as a plain int.
            return __obj.CappingValue;
        }
#pragma warning restore 0169

        static IntPtr id_getCappingValue;
        public virtual unsafe int CappingValue {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='getCappingValue' and count(parameter)=0]"
            [Register ("getCappingValue", "()I", "GetGetCappingValueHandler")]
            get {
                if (id_getCappingValue == IntPtr.Zero)
                    id_getCappingValue = JNIEnv.GetMethodID (class_ref, "getCappingValue", "()I");
                // Example: a subclass whose CappingValue override returns base.CappingValue + 1
                // takes the nonvirtual branch. If Java's getCappingValue yields 3, the override
                // returns 4, both to C# callers and to Java callers routed through
                // n_GetCappingValue.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getCappingValue);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCappingValue", "()I"));
            }
        }

        static Delegate cb_isCappingEnabled;
#pragma warning disable 0169
        static Delegate GetIsCappingEnabledHandler ()
        {
            // The delegate returns bool to match isCappingEnabled's ()Z JNI signature.
            if (cb_isCappingEnabled == null)
                cb_isCappingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsCappingEnabled);
            return cb_isCappingEnabled;
        }

        static bool n_IsCappingEnabled (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __obj.IsCappingEnabled;
        }
#pragma warning restore 0169

        static IntPtr id_isCappingEnabled;
        public virtual unsafe bool IsCappingEnabled {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='isCappingEnabled' and count(parameter)=0]"
            [Register ("isCappingEnabled", "()Z", "GetIsCappingEnabledHandler")]
            get {
                if (id_isCappingEnabled == IntPtr.Zero)
                    id_isCappingEnabled = JNIEnv.GetMethodID (class_ref, "isCappingEnabled", "()Z");
                // Booleans come back through CallBooleanMethod or its nonvirtual form; the
                // nonvirtual branch repeats GetMethodID on each call rather than using
                // id_isCappingEnabled.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod  (Handle, id_isCappingEnabled);
                else
                    return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isCappingEnabled", "()Z"));
            }
        }

        static Delegate cb_isDeliveryEnabled;
#pragma warning disable 0169
        static Delegate GetIsDeliveryEnabledHandler ()
        {
            // Built once and cached, like the other handlers; the runtime reaches it by the name
            // in the Register attribute on IsDeliveryEnabled.
            if (cb_isDeliveryEnabled == null)
                cb_isDeliveryEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDeliveryEnabled);
            return cb_isDeliveryEnabled;
        }

        static bool n_IsDeliveryEnabled (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads IsDeliveryEnabled on the managed object, so an override's result is what Java
            // receives.
            return __obj.IsDeliveryEnabled;
        }
#pragma warning restore 0169

        static IntPtr id_isDeliveryEnabled;
        public virtual unsafe bool IsDeliveryEnabled {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='isDeliveryEnabled' and count(parameter)=0]"
            [Register ("isDeliveryEnabled", "()Z", "GetIsDeliveryEnabledHandler")]
            get {
                if (id_isDeliveryEnabled == IntPtr.Zero)
                    id_isDeliveryEnabled = JNIEnv.GetMethodID (class_ref, "isDeliveryEnabled", "()Z");
                // Same dispatch rule as IsCappingEnabled: virtual for this exact type, nonvirtual
                // to the Java base for subclasses.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod  (Handle, id_isDeliveryEnabled);
                else
                    return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDeliveryEnabled", "()Z"));
            }
        }

        static Delegate cb_isPacingEnabled;
#pragma warning disable 0169
        static Delegate GetIsPacingEnabledHandler ()
        {
            if (cb_isPacingEnabled == null)
                cb_isPacingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPacingEnabled);
            return cb_isPacingEnabled;
        }

        static bool n_IsPacingEnabled (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __obj.IsPacingEnabled;
        }
#pragma warning restore 0169

        static IntPtr id_isPacingEnabled;
        public virtual unsafe bool IsPacingEnabled {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='isPacingEnabled' and count(parameter)=0]"
            [Register ("isPacingEnabled", "()Z", "GetIsPacingEnabledHandler")]
            get {
                // The method ID for isPacingEnabled is looked up on first read and kept in
                // id_isPacingEnabled.
                if (id_isPacingEnabled == IntPtr.Zero)
                    id_isPacingEnabled = JNIEnv.GetMethodID (class_ref, "isPacingEnabled", "()Z");
                if (GetType () == ThresholdType)
                    return JNIEnv.CallBooleanMethod  (Handle, id_isPacingEnabled);
                else
                    return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isPacingEnabled", "()Z"));
            }
        }

        static Delegate cb_getPacingValue;
#pragma warning disable 0169
        static Delegate GetGetPacingValueHandler ()
        {
            if (cb_getPacingValue == null)
                cb_getPacingValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPacingValue);
            return cb_getPacingValue;
        }

        static int n_GetPacingValue (IntPtr jnienv, IntPtr native__this)
        {
            global::BraneVel.MediationSDK.Model.PlacementAvailabilitySettings __obj = Java.Lang.Object.GetObject<BraneVel.MediationSDK.Model.PlacementAvailabilitySettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Hands the managed PacingValue, override included, back to Java as an int.
            return __obj.PacingValue;
        }
#pragma warning restore 0169

        static IntPtr id_getPacingValue;
        public virtual unsafe int PacingValue {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.model']/class[@name='PlacementAvailabilitySettings']/method[@name='getPacingValue' and count(parameter)=0]"
            [Register ("getPacingValue", "()I", "GetGetPacingValueHandler")]
            get {
                if (id_getPacingValue == IntPtr.Zero)
                    id_getPacingValue = JNIEnv.GetMethodID (class_ref, "getPacingValue", "()I");
                // Int read from Java: virtual dispatch for an exact instance, or a nonvirtual call
                // through ThresholdClass for subclasses.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getPacingValue);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPacingValue", "()I"));
            }
        }

    }
}
