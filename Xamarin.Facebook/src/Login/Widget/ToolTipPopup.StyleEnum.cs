/*
 * Binds the Java enum nested in ToolTipPopup as the sealed Style class. Its Black and Blue
 * properties read the Java enum constants, and Values returns all of them. Each accessor looks up
 * and caches a JNI field or method ID on the nested class, fetches the Java object, and wraps it
 * in a managed Style.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Login.Widget {
	public partial class ToolTipPopup {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.Style']"
		[Register ("com/facebook/login/widget/ToolTipPopup$Style", DoNotGenerateAcw=true)]
		public sealed partial class Style : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.Style']/field[@name='BLACK']"
			static IntPtr BLACK_jfieldId;
			[Register ("BLACK")]
			public static global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style Black {
				get {
					// The field ID is looked up once, but the field value is read on every access.
					// TransferLocalRef lets the returned wrapper take over and release the local
					// reference that JNI hands back.
					if (BLACK_jfieldId == IntPtr.Zero)
						BLACK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BLACK", "Lcom/facebook/login/widget/ToolTipPopup$Style;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BLACK_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.Style']/field[@name='BLUE']"
			static IntPtr BLUE_jfieldId;
			[Register ("BLUE")]
			public static global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style Blue {
				get {
					if (BLUE_jfieldId == IntPtr.Zero)
						BLUE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BLUE", "Lcom/facebook/login/widget/ToolTipPopup$Style;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BLUE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Internal, so code outside this assembly cannot construct Style and gets instances
			/// through Black, Blue or Values.
			/// </summary>
			internal Style (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.login.widget']/class[@name='ToolTipPopup.Style']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/login/widget/ToolTipPopup$Style;", "")]
			public static global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/login/widget/ToolTipPopup$Style;");
				try {
					// GetArray converts the returned Java array into a managed Style array and
					// takes ownership of the array's local reference.
					return (global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Xamarin.Facebook.Login.Widget.ToolTipPopup.Style));
				} finally {
				}
			}

			internal static IntPtr java_class_handle;
			/// <summary>
			/// Hides the outer ToolTipPopup.class_ref inside Style, so the field and method lookups
			/// above search the nested Java class, whose name uses $ as JNI requires.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/login/widget/ToolTipPopup$Style", ref java_class_handle);
				}
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			static IntPtr id_values;
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Style); }
			}
		}
	}
}
