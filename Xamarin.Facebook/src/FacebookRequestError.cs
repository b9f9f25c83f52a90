/*
 * Binds the Java FacebookRequestError and its nested Category enum as managed peers that only wrap
 * existing Java objects; beyond the class lookup and the dispatch types the runtime needs, neither
 * exposes members here.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	/// <summary>
	/// Binding of the error a Graph request reports. Only its Category enum is used here, by
	/// FacebookRequestErrorClassification.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/FacebookRequestError", DoNotGenerateAcw=true)]
	public sealed partial class FacebookRequestError : global::Java.Lang.Object, global::Android.OS.IParcelable {

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on the first read and returns that cached reference
		/// afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/FacebookRequestError", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookRequestError); }
		}

		internal FacebookRequestError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("com/facebook/FacebookRequestError$Category", DoNotGenerateAcw=true)]
		public sealed partial class Category : global::Java.Lang.Enum {

			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/FacebookRequestError$Category", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Category); }
			}

			/// <summary>
			/// Enum constants reach managed code as Category instances the runtime makes from a
			/// Java handle; transfer tells whether the wrapper now owns that reference.
			/// </summary>
			internal Category (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
