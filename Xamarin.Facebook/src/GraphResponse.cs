/*
 * Wraps a Java GraphResponse handle as a managed peer. Unlike the sealed bindings with internal
 * constructors, its protected constructor lets a subclass wrap a handle.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {

	/// <summary>
	/// Binding of the response to a Graph request; LoginManager.ResolveError takes one.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/GraphResponse", DoNotGenerateAcw=true)]
	public partial class GraphResponse : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/GraphResponse", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GraphResponse); }
		}

		protected GraphResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
