/*
 * Maps a Java enum with two constants to managed code. Each constant is a static property that
 * looks up its static field ID once, reads the field on every access, and wraps the result. Values
 * returns the whole constant array from the Java values method. All lookups go through class_ref,
 * which finds and caches the Java class handle on first use. The class is sealed and its
 * constructor internal, so code outside this assembly gets instances only from these Java reads.
 */
using Android.Runtime;
using Android.Views;
using Java.Interop;
using System;
using Bolts;


namespace Xamarin.Facebook.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='LoginAuthorizationType']"
	[Register ("com/facebook/internal/LoginAuthorizationType", DoNotGenerateAcw=true)]
	public sealed class LoginAuthorizationType : global::Java.Lang.Enum {

		static IntPtr PUBLISH_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='LoginAuthorizationType']/field[@name='PUBLISH']"
		[Register ("PUBLISH")]
		public static global::Xamarin.Facebook.Internal.LoginAuthorizationType Publish {
			get {
				// The field ID stays fixed for the class, so it is fetched once; the field value
				// itself is read again on every get.
				if (PUBLISH_jfieldId == IntPtr.Zero)
					PUBLISH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PUBLISH", "Lcom/facebook/internal/LoginAuthorizationType;");
				global::System.IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PUBLISH_jfieldId);
				// GetObject takes ownership of the local reference (TransferLocalRef) and returns
				// a managed wrapper of this type for the Java constant.
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.LoginAuthorizationType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr READ_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.internal']/class[@name='LoginAuthorizationType']/field[@name='READ']"
		[Register ("READ")]
		public static global::Xamarin.Facebook.Internal.LoginAuthorizationType Read {
			get {
				if (READ_jfieldId == IntPtr.Zero)
					READ_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "READ", "Lcom/facebook/internal/LoginAuthorizationType;");
				global::System.IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, READ_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.LoginAuthorizationType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/LoginAuthorizationType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (LoginAuthorizationType); }
		}

		/// <summary>
		/// Used when an existing Java reference is wrapped, as GetObject does in the properties
		/// above and GetArray does in Values.
		/// </summary>
		internal LoginAuthorizationType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='LoginAuthorizationType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/facebook/internal/LoginAuthorizationType;", "")]
		public static unsafe global::Xamarin.Facebook.Internal.LoginAuthorizationType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/internal/LoginAuthorizationType;");
			try {
				// GetArray converts the returned Java array into a managed array whose elements
				// are wrapped as this type, taking ownership of the local array reference. The
				// cast is needed because GetArray is typed as a general Array.
				return (global::Xamarin.Facebook.Internal.LoginAuthorizationType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Xamarin.Facebook.Internal.LoginAuthorizationType));
			} finally {
			}
		}
	}
}
