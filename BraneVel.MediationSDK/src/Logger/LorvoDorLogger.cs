/*
 * Wraps a Java logging class and its nested tag enum so C# code can call Java loggers and also
 * subclass them with managed overrides. Calls from C# go out through JNI, using method and field
 * IDs that each member looks up once and keeps in a static field. Calls from Java come in through
 * the handler getters named in the Register attributes. Their delegates turn raw handles back into
 * managed objects and then invoke the abstract or virtual member. When Java passes in a logger
 * whose managed type is unknown, the concrete invoker class wraps it and forwards Log and
 * LogException back to Java. All the static caches fill on first use and are shared by every
 * instance.
 */
using System;
using System.Text;
using Android.Runtime;

namespace BraneVel.MediationSDK.Logger
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']"
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/logger/LorvoDorLogger", DoNotGenerateAcw=true)]
	public abstract class LorvoDorLogger : global::Java.Lang.Object {


		/// <summary>
		/// Holds the global class reference once it has been found, so later reads of class_ref
		/// skip the lookup. The new modifier hides the field of the same name on Java.Lang.Object.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its JNI name on the first read and returns the cached
		/// reference after that. Every method ID in the outer class is looked up against this
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/lorvodor/mediationsdk/logger/LorvoDorLogger", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells SetDebugLevel which Java class marks the line between
		/// calling Java virtually and calling the Java implementation directly.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// SetDebugLevel compares this value with GetType(), and only an exact match makes the call
		/// virtual. The invoker overrides it with its own type so that wrapped Java instances take
		/// the virtual path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (LorvoDorLogger); }
		}

		/// <summary>
		/// Wraps an existing Java object handle. The transfer value says whether the wrapper takes
		/// over the reference passed in or leaves it with the caller.
		/// </summary>
		protected LorvoDorLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']/method[@name='log' and count(parameter)=3 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorLogger.LorvoDorTag'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("log", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;I)V", "GetLog_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_IHandler")]
		public abstract void Log (LorvoDorLogger.LorvoDorTag p0, string p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']/method[@name='logException' and count(parameter)=3 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorLogger.LorvoDorTag'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("logException", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetLogException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_Handler")]
		public abstract void LogException (LorvoDorLogger.LorvoDorTag p0, string p1, global::Java.Lang.Throwable p2);

		/// <summary>
		/// Delegate for Java-to-managed calls of log. It is created on the first request and reused
		/// on every later request.
		/// </summary>
		static Delegate cb_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Log. It supplies the native callback that Java
		/// invokes for log on objects backed by a managed subclass.
		/// </summary>
		static Delegate GetLog_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_IHandler ()
		{
			if (cb_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I == null)
				cb_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_Log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I);
			return cb_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I;
		}

		/// <summary>
		/// Entry point Java calls when log runs on an object backed by a managed subclass. It finds
		/// the managed peer for the Java this and wraps each argument. It then calls the abstract
		/// Log, which reaches the subclass override.
		/// </summary>
		static void n_Log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			// Uses DoNotTransfer because these handles are local references owned by the JNI call,
			// and the wrapper must not delete them.
			LorvoDorLogger __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			LorvoDorLogger.LorvoDorTag p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string's contents into a managed string without taking ownership of
			// the handle.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Passes the tag, the message and the int through unchanged; this layer does not check
			// or limit the int's range.
			__this.Log (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy caching as the log delegate, but for logException. The last Action type
		/// argument is IntPtr rather than int because the Throwable arrives as a handle.
		/// </summary>
		static Delegate cb_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetLogException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LogException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// Mirrors the log entry point, with a third handle that is wrapped as a Java Throwable
		/// before LogException is called on the managed peer.
		/// </summary>
		static void n_LogException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			LorvoDorLogger __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			LorvoDorLogger.LorvoDorTag p0 = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The exception stays a Java Throwable rather than being turned into a managed
			// exception, which matches the LogException parameter type.
			global::Java.Lang.Throwable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LogException (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for setDebugLevel, so that Java calls of setDebugLevel can reach a managed
		/// override of the virtual SetDebugLevel.
		/// </summary>
		static Delegate cb_setDebugLevel_I;
#pragma warning disable 0169
		static Delegate GetSetDebugLevel_IHandler ()
		{
			if (cb_setDebugLevel_I == null)
				cb_setDebugLevel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDebugLevel_I);
			return cb_setDebugLevel_I;
		}

		/// <summary>
		/// Takes Java's int as it is and forwards it to the managed SetDebugLevel of the peer
		/// object.
		/// </summary>
		static void n_SetDebugLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			LorvoDorLogger __this = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDebugLevel (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of setDebugLevel on the logger class, found on the first call and reused
		/// afterwards.
		/// </summary>
		static IntPtr id_setDebugLevel_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']/method[@name='setDebugLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDebugLevel", "(I)V", "GetSetDebugLevel_IHandler")]
		public virtual unsafe void SetDebugLevel (int p0)
		{
			// Zero means the ID has not been looked up yet. The lookup runs against class_ref, so
			// it finds the method declared by the Java logger class.
			if (id_setDebugLevel_I == IntPtr.Zero)
				id_setDebugLevel_I = JNIEnv.GetMethodID (class_ref, "setDebugLevel", "(I)V");
			// One-element argument buffer on the stack, which lives only as long as this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Chooses how to call Java. For the invoker, GetType() equals ThresholdType, so the
			// call is virtual and reaches whatever the Java object's class overrides. For a
			// managed subclass such as MyLogger, GetType() is MyLogger while ThresholdType is the
			// logger base type, so the Java implementation is called nonvirtually. A MyLogger
			// override that calls base.SetDebugLevel therefore runs the Java code instead of
			// re-entering its own override through the Java callback. On this path the method ID
			// is looked up on every call rather than cached.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDebugLevel_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDebugLevel", "(I)V"), __args);
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']"
		[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag", DoNotGenerateAcw=true)]
		public sealed class LorvoDorTag : global::Java.Lang.Enum {

			/// <summary>
			/// Cached field ID for the API constant; each constant below keeps its own ID in the
			/// same way.
			/// </summary>
			static IntPtr API_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='API']"
			[Register ("API")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag Api {
				get {
					// Inside this nested class, class_ref refers to the tag enum's own class
					// rather than the logger's, so the field is looked up where it is declared.
					if (API_jfieldId == IntPtr.Zero)
						API_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "API", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					// GetStaticObjectField returns a fresh local reference, and TransferLocalRef
					// hands it to the wrapper to release. Only the field ID is cached, so each
					// read of the property fetches the field through JNI again.
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, API_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr ADAPTER_API_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='ADAPTER_API']"
			[Register ("ADAPTER_API")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag AdapterApi {
				get {
					if (ADAPTER_API_jfieldId == IntPtr.Zero)
						ADAPTER_API_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ADAPTER_API", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, ADAPTER_API_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr ADAPTER_CALLBACK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='ADAPTER_CALLBACK']"
			[Register ("ADAPTER_CALLBACK")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag AdapterCallback {
				get {
					if (ADAPTER_CALLBACK_jfieldId == IntPtr.Zero)
						ADAPTER_CALLBACK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ADAPTER_CALLBACK", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, ADAPTER_CALLBACK_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr CALLBACK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='CALLBACK']"
			[Register ("CALLBACK")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag Callback {
				get {
					if (CALLBACK_jfieldId == IntPtr.Zero)
						CALLBACK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CALLBACK", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, CALLBACK_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr INTERNAL_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='INTERNAL']"
			[Register ("INTERNAL")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag Internal {
				get {
					if (INTERNAL_jfieldId == IntPtr.Zero)
						INTERNAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INTERNAL", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, INTERNAL_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NATIVE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='NATIVE']"
			[Register ("NATIVE")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag Native {
				get {
					if (NATIVE_jfieldId == IntPtr.Zero)
						NATIVE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NATIVE", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, NATIVE_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NETWORK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/field[@name='NETWORK']"
			[Register ("NETWORK")]
			public static global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag Network {
				get {
					if (NETWORK_jfieldId == IntPtr.Zero)
						NETWORK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NETWORK", "Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
					return global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.GetStaticObjectField (class_ref, NETWORK_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}


			/// <summary>
			/// Hides the outer class's handle field so that the enum keeps its own cached class
			/// reference.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// The enum is sealed, so for its instances ThresholdType always equals GetType().
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (LorvoDorLogger.LorvoDorTag); }
			}

			/// <summary>
			/// Because the constructor is internal, code outside this assembly gets tags from the
			/// constant properties, ValueOf or Values rather than by constructing them.
			/// </summary>
			internal LorvoDorTag (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Static method ID for the enum's valueOf, found once against the tag class.
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;", "")]
			public static unsafe global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag ValueOf (string p0)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
				// Copies the managed name into a new Java string whose local reference this method
				// owns, which is why the finally block deletes it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag __ret = global::Java.Lang.Object.GetObject<global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// Runs whether the call returns or throws, so a name that Java's valueOf
					// rejects does not leak the string reference.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Method ID for the enum's values, cached like the others.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger.LorvoDorTag']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;", "")]
			public static BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;");
				// Java's values returns a new array holding every constant in declaration order.
				// GetArray copies it into a managed array of wrappers, and TransferLocalRef makes
				// it release the array's local reference.
				return (BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag));
			}

		}
	}

	/// <summary>
	/// Concrete wrapper used when Java returns a logger object with no managed subclass behind it.
	/// It implements the two abstract methods by calling them on the Java object.
	/// </summary>
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/logger/LorvoDorLogger", DoNotGenerateAcw=true)]
	internal class LorvoDorLoggerInvoker : LorvoDorLogger {

		public LorvoDorLoggerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Returning its own type makes GetType() equal ThresholdType. SetDebugLevel, inherited
		/// unchanged, therefore always calls Java virtually for these wrappers.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (LorvoDorLoggerInvoker); }
		}

		/// <summary>
		/// Method ID for log in the C#-to-Java direction, kept apart from the base class's delegate
		/// cache, which serves Java-to-C# calls.
		/// </summary>
		static IntPtr id_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']/method[@name='log' and count(parameter)=3 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorLogger.LorvoDorTag'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("log", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;I)V", "GetLog_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_IHandler")]
		public override unsafe void Log (LorvoDorLogger.LorvoDorTag p0, string p1, int p2)
		{
			// Looked up against the logger class's class_ref, which is inherited from the base.
			if (id_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I == IntPtr.Zero)
				id_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "log", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;I)V");
			// Turns the message into a Java string local reference owned here. The finally block
			// deletes it even if the Java call throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				// The cast picks the JValue overload that takes an object's JNI handle, so the tag
				// goes across as the Java enum object.
				__args [0] = new JValue ((IJavaObject) p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				// Always a virtual call on Handle, so the Java object's own override of log runs.
				JNIEnv.CallVoidMethod (Handle, id_log_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Method ID for logException, cached in the same way as the log ID.
		/// </summary>
		static IntPtr id_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/class[@name='LorvoDorLogger']/method[@name='logException' and count(parameter)=3 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorLogger.LorvoDorTag'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("logException", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetLogException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_Handler")]
		public override unsafe void LogException (LorvoDorLogger.LorvoDorTag p0, string p1, global::Java.Lang.Throwable p2)
		{
			if (id_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "logException", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue ((IJavaObject) p0);
				__args [1] = new JValue (native_p1);
				// The Throwable goes across as its existing Java handle. Only the string argument
				// needed a new reference, so only that one is deleted below.
				__args [2] = new JValue ((IJavaObject) p2);
				JNIEnv.CallVoidMethod (Handle, id_logException_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/interface[@name='LogListener']"
	[Register ("com/lorvodor/mediationsdk/logger/LogListener", "", "BraneVel.MediationSDK.Logger.ILogListenerInvoker")]
	public interface ILogListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.logger']/interface[@name='LogListener']/method[@name='onLog' and count(parameter)=3 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorLogger.LorvoDorTag'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("onLog", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorLogger$LorvoDorTag;Ljava/lang/String;I)V", "GetOnLog_Lcom_lorvodor_mediationsdk_logger_LorvoDorLogger_LorvoDorTag_Ljava_lang_String_IHandler:BraneVel.MediationSDK.Logger.ILogListenerInvoker, LorvoDor.Android")]
		void OnLog (global::BraneVel.MediationSDK.Logger.LorvoDorLogger.LorvoDorTag p0, string p1, int p2);

	}
}
