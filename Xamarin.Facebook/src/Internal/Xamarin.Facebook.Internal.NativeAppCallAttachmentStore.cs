/*
 * Binds a Java store for attachments used in native app calls, with a nested Attachment type that
 * exposes one string property. The outer class offers a static call that clears all stored
 * attachments, caching its method ID on first use. The nested class caches its own class handle
 * and method ID apart from the outer class's, because Java treats it as a distinct class named
 * with a $ separator.
 */
using Android.Runtime;
using Android.Views;
using Java.Interop;
using System;
using Bolts;


namespace Xamarin.Facebook.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='NativeAppCallAttachmentStore']"
	[Register ("com/facebook/internal/NativeAppCallAttachmentStore", DoNotGenerateAcw=true)]
	public sealed class NativeAppCallAttachmentStore : Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/NativeAppCallAttachmentStore", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (NativeAppCallAttachmentStore); }
		}

		/// <summary>
		/// Callers outside this assembly cannot construct the store; they get instances only by
		/// wrapping existing Java references.
		/// </summary>
		internal NativeAppCallAttachmentStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_addAttachments_Ljava_util_Collection_;
		static IntPtr id_cleanupAllAttachments;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='NativeAppCallAttachmentStore']/method[@name='cleanupAllAttachments' and count(parameter)=0]"
		[Register ("cleanupAllAttachments", "()V", "")]
		public static unsafe void CleanupAllAttachments ()
		{
			// The static method ID is tied to class_ref and is cached after the first lookup, so
			// later calls go straight to CallStaticVoidMethod.
			if (id_cleanupAllAttachments == IntPtr.Zero)
				id_cleanupAllAttachments = JNIEnv.GetStaticMethodID (class_ref, "cleanupAllAttachments", "()V");
			try {
				JNIEnv.CallStaticVoidMethod  (class_ref, id_cleanupAllAttachments);
			} finally {
			}
		}

		static IntPtr id_cleanupAttachmentsForCall_Ljava_util_UUID_;
		static IntPtr id_createAttachment_Ljava_util_UUID_Landroid_graphics_Bitmap_;
		static IntPtr id_createAttachment_Ljava_util_UUID_Landroid_net_Uri_;
		static IntPtr id_openAttachment_Ljava_util_UUID_Ljava_lang_String_;

		// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='NativeAppCallAttachmentStore$Attachment']"
		[Register ("com/facebook/internal/NativeAppCallAttachmentStore$Attachment", DoNotGenerateAcw=true)]
		public sealed class Attachment : Java.Lang.Object {
			/// <summary>
			/// Kept apart from the outer class's handle, so this nested class caches the
			/// $Attachment class rather than the store's.
			/// </summary>
			internal static new IntPtr java_class_handle;

			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/internal/NativeAppCallAttachmentStore$Attachment", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return typeof (NativeAppCallAttachmentStore.Attachment); }
			}

			internal Attachment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_getAttachmentUrl;
			public string AttachmentUrl {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='NativeAppCallAttachmentStore$Attachment']/method[@name='getAttachmentUrl' and count(parameter)=0]"
				[Register ("getAttachmentUrl", "()Ljava/lang/String;", "GetGetAttachmentUrlHandler")]
				get {
					// The instance method ID is resolved against the nested class, and the call
					// goes through Handle, so it needs a wrapped Java object.
					if (id_getAttachmentUrl == IntPtr.Zero)
						id_getAttachmentUrl = JNIEnv.GetMethodID (class_ref, "getAttachmentUrl", "()Ljava/lang/String;");
					try {
						// GetString takes ownership of the returned local reference and converts
						// it to a .NET string.
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAttachmentUrl), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

		}
	}
}
