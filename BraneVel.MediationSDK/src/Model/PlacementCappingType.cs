/*
 * Wraps Java PlacementCappingType enum values as managed objects. The Java class reference is
 * looked up through JNIEnv.FindClass and cached in java_class_handle. ThresholdClass and
 * ThresholdType tell the Java.Lang.Object base which Java class and managed type this binding
 * stands for.
 */
using Android.Runtime;
using System;

namespace BraneVel.MediationSDK.Model
{
    /// <summary>
    /// Binding for the Java enum that PlacementAvailabilitySettings.CappingType returns; its
    /// values are only ever wrapped from Java.
    /// </summary>
    [Register ("com/lorvodor/mediationsdk/model/PlacementCappingType", DoNotGenerateAcw=true)]
    public sealed class PlacementCappingType : Java.Lang.Enum
    {
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/lorvodor/mediationsdk/model/PlacementCappingType", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass { 
            get { return class_ref; }
        }
        protected override Type ThresholdType { 
            get { return typeof (PlacementCappingType); }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer says who owns that handle.
        /// </summary>
        internal PlacementCappingType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
    }
}
