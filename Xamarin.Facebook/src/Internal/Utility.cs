/*
 * Exposes the Java class com/facebook/internal/Utility and its nested types to managed code
 * through JNI. Each wrapper class caches its Java class reference and method IDs in static fields
 * on first use, then forwards each property or method read to the Java object behind Handle,
 * converting strings, lists, maps, arrays and objects between the two runtimes. For every member,
 * a lazily built delegate and an n_ entry point let Java call back into a managed subclass that
 * overrides it. The three invoker classes wrap Java objects that implement the callback, mapper
 * and predicate interfaces declared at the end, checking each object's Java type before wrapping
 * it.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Org.Json;
namespace Xamarin.Facebook.Internal {
	[global::Android.Runtime.Register ("com/facebook/internal/Utility", DoNotGenerateAcw=true)]
	public sealed partial class Utility : global::Java.Lang.Object {
		/// <summary>
		/// Mirrors the Java field DEFAULT_STREAM_BUFFER_SIZE; 8192 is 8 × 1024. Because it is a
		/// const, its value is copied into each calling assembly at build time, so a change here
		/// only reaches code that is rebuilt against it.
		/// </summary>
		[global::Android.Runtime.Register ("DEFAULT_STREAM_BUFFER_SIZE")]
		
		public const int DefaultStreamBufferSize = 8192;

		/// <summary>
		/// Cache slot for the JNI class reference of com/facebook/internal/Utility; it stays zero
		/// until class_ref is first read, after which FindClass returns the stored value instead of
		/// looking the class up again.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the passed
		/// reference (TransferLocalRef, TransferGlobalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		internal Utility (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// JNI method ID of the parameterless Java constructor, resolved on the first direct
		/// construction of an exact Utility and reused by every later one.
		/// </summary>
		static IntPtr id_ctor;
		/// <summary>
		/// Creates a new Java object and binds it to this wrapper. The base constructor gets
		/// IntPtr.Zero, so no Java object exists yet when the body starts.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public Utility () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the wrapper is already bound to a Java object, so the method
			// returns at once and no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass the Java object must be an instance of that subclass's
				// own Java type rather than of Utility, so creation goes through the runtime type
				// and its "()V" constructor; the early return skips the Utility-only path below.
				if (GetType () != typeof (Utility)) {
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Only an exact Utility reaches this point; the constructor ID is resolved once
				// and kept in id_ctor for later instances.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// StartCreateInstance allocates the Java object and returns a local reference,
				// which TransferLocalRef lets SetHandle take over; FinishCreateInstance then runs
				// the Java constructor on that object, so the two calls must stay in this order.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Resolves the Java class on each access through FindClass, which fills java_class_handle
		/// on the first call and hands back the cached value thereafter.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/Utility", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper binds
		/// directly; the members below compare GetType() with ThresholdType to choose between a
		/// virtual and a non-virtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Utility); }
		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$DialogFeatureConfig", DoNotGenerateAcw=true)]
		public partial class DialogFeatureConfig : global::Java.Lang.Object {

			/// <summary>
			/// Separate cache for the nested Java class Utility$DialogFeatureConfig; the '$' in the
			/// name is how Java spells a nested class, and it must match exactly for FindClass to
			/// succeed.
			/// </summary>
			internal static IntPtr java_class_handle;

			/// <summary>
			/// Protected, so managed code gets instances only by wrapping Java objects handed over
			/// from Java, such as the values inside FetchedAppSettings.DialogConfigurations, or by
			/// deriving a subclass.
			/// </summary>
			protected DialogFeatureConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The new modifier hides the outer Utility.class_ref, so every method-ID lookup inside
			/// this nested class resolves against Utility$DialogFeatureConfig rather than Utility;
			/// removing it would look the getters up on the wrong class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/internal/Utility$DialogFeatureConfig", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Utility.DialogFeatureConfig); }
			}

			/// <summary>
			/// Delegate given to the Java runtime when a managed subclass overrides DialogName; it
			/// is built once and held in a static field, which keeps it reachable for as long as
			/// Java may call it.
			/// </summary>
			static Delegate cb_getDialogName;
			/// <summary>
			/// Named by the third argument of the Register attribute on DialogName, which is how
			/// the runtime locates it; JNINativeWrapper.CreateDelegate wraps n_GetDialogName in a
			/// form the runtime can register as the native implementation.
			/// </summary>
			static Delegate GetGetDialogNameHandler ()
			{
				if (cb_getDialogName == null)
					cb_getDialogName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDialogName);
				return cb_getDialogName;
			}

			/// <summary>
			/// Entry point Java calls for getDialogName on a managed subclass: it finds the managed
			/// peer of native__this without taking ownership of that reference, reads the
			/// overridden DialogName and returns it to Java as a new string handle.
			/// </summary>
			static IntPtr n_GetDialogName (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.DialogName);
			}

			/// <summary>
			/// Method ID of getDialogName, resolved against class_ref on the first read and cached
			/// for the virtual call path only.
			/// </summary>
			static IntPtr id_getDialogName;
			public virtual unsafe string DialogName {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.DialogFeatureConfig']/method[@name='getDialogName' and count(parameter)=0]"
				[Register ("getDialogName", "()Ljava/lang/String;", "GetGetDialogNameHandler")]
				get {
					if (id_getDialogName == IntPtr.Zero)
						id_getDialogName = JNIEnv.GetMethodID (class_ref, "getDialogName", "()Ljava/lang/String;");
					try {

						// For an exact DialogFeatureConfig a normal virtual call runs Java's
						// getDialogName. For a managed subclass the Java method of ThresholdClass
						// is called non-virtually, so an override that reads base.DialogName
						// reaches the Java code instead of being dispatched back to itself and
						// recursing. The non-virtual branch resolves its method ID on every read
						// instead of caching it.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDialogName), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDialogName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Same role as cb_getDialogName, for FallbackUrl; built lazily by
			/// GetGetFallbackUrlHandler and never reset.
			/// </summary>
			static Delegate cb_getFallbackUrl;
			static Delegate GetGetFallbackUrlHandler ()
			{
				if (cb_getFallbackUrl == null)
					cb_getFallbackUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFallbackUrl);
				return cb_getFallbackUrl;
			}

			/// <summary>
			/// Returns the overriding FallbackUrl to Java as a local JNI reference to the Uri's
			/// Java object, produced by ToLocalJniHandle.
			/// </summary>
			static IntPtr n_GetFallbackUrl (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.FallbackUrl);
			}

			static IntPtr id_getFallbackUrl;
			public virtual unsafe global::Android.Net.Uri FallbackUrl {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.DialogFeatureConfig']/method[@name='getFallbackUrl' and count(parameter)=0]"
				[Register ("getFallbackUrl", "()Landroid/net/Uri;", "GetGetFallbackUrlHandler")]
				get {
					// Resolved once against the "()Landroid/net/Uri;" signature; a different
					// return type in the Java class would make this lookup fail.
					if (id_getFallbackUrl == IntPtr.Zero)
						id_getFallbackUrl = JNIEnv.GetMethodID (class_ref, "getFallbackUrl", "()Landroid/net/Uri;");
					try {

						// The Uri arrives as a local reference; GetObject with TransferLocalRef
						// takes it over and returns a managed Android.Net.Uri, so callers never
						// see a raw handle.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallObjectMethod  (Handle, id_getFallbackUrl), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFallbackUrl", "()Landroid/net/Uri;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding FeatureName, built on first request and kept in this
			/// static field.
			/// </summary>
			static Delegate cb_getFeatureName;
			static Delegate GetGetFeatureNameHandler ()
			{
				if (cb_getFeatureName == null)
					cb_getFeatureName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFeatureName);
				return cb_getFeatureName;
			}

			/// <summary>
			/// Same steps as n_GetDialogName: the managed FeatureName of the subclass becomes a new
			/// Java string handle for the caller.
			/// </summary>
			static IntPtr n_GetFeatureName (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.FeatureName);
			}

			static IntPtr id_getFeatureName;
			public virtual unsafe string FeatureName {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.DialogFeatureConfig']/method[@name='getFeatureName' and count(parameter)=0]"
				[Register ("getFeatureName", "()Ljava/lang/String;", "GetGetFeatureNameHandler")]
				get {
					if (id_getFeatureName == IntPtr.Zero)
						id_getFeatureName = JNIEnv.GetMethodID (class_ref, "getFeatureName", "()Ljava/lang/String;");
					try {

						// Virtual call for an exact DialogFeatureConfig, non-virtual call against
						// ThresholdClass for subclasses, as in DialogName; GetString turns the
						// returned Java string into a managed string and takes over its local
						// reference.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getFeatureName), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFeatureName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding GetVersionSpec, built lazily like the others in this
			/// class.
			/// </summary>
			static Delegate cb_getVersionSpec;
			static Delegate GetGetVersionSpecHandler ()
			{
				if (cb_getVersionSpec == null)
					cb_getVersionSpec = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionSpec);
				return cb_getVersionSpec;
			}

			/// <summary>
			/// Converts the int[] returned by the managed override into a Java int array handle
			/// with JNIEnv.NewArray, since Java expects the "[I" type.
			/// </summary>
			static IntPtr n_GetVersionSpec (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.GetVersionSpec ());
			}

			static IntPtr id_getVersionSpec;
			/// <summary>
			/// Exposed as a method, unlike the other getters of this class, yet it follows the same
			/// ID caching and dispatch steps as DialogName.
			/// </summary>
			[Register ("getVersionSpec", "()[I", "GetGetVersionSpecHandler")]
			public virtual unsafe int[] GetVersionSpec ()
			{
				if (id_getVersionSpec == IntPtr.Zero)
					id_getVersionSpec = JNIEnv.GetMethodID (class_ref, "getVersionSpec", "()[I");
				try {

					// JNIEnv.GetArray reads the returned Java int[] into a managed array of the
					// element type given by typeof(int), and the cast narrows its result to int[].
					if (GetType () == ThresholdType)
						return (int[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getVersionSpec), JniHandleOwnership.TransferLocalRef, typeof (int));
					else
						return (int[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVersionSpec", "()[I")), JniHandleOwnership.TransferLocalRef, typeof (int));
				} finally {
				}
			}

		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$FetchedAppSettings", DoNotGenerateAcw=true)]
		public partial class FetchedAppSettings : global::Java.Lang.Object {

			/// <summary>
			/// Class cache for Utility$FetchedAppSettings, filled by class_ref on first use.
			/// </summary>
			internal static IntPtr java_class_handle;

			/// <summary>
			/// Protected, so managed code cannot write new FetchedAppSettings(); instances come
			/// from wrapping Java objects or from subclasses.
			/// </summary>
			protected FetchedAppSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Hides Utility.class_ref as in DialogFeatureConfig, so every method ID below is
			/// looked up on Utility$FetchedAppSettings.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/internal/Utility$FetchedAppSettings", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Utility.FetchedAppSettings); }
			}

			/// <summary>
			/// Primitive results need no handle conversion: the delegate type returns bool
			/// directly, and n_GetCustomTabsEnabled hands the managed value straight back to Java.
			/// </summary>
			static Delegate cb_getCustomTabsEnabled;
			static Delegate GetGetCustomTabsEnabledHandler ()
			{
				if (cb_getCustomTabsEnabled == null)
					cb_getCustomTabsEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetCustomTabsEnabled);
				return cb_getCustomTabsEnabled;
			}

			/// <summary>
			/// Reads the overridden CustomTabsEnabled of the managed peer; the peer lookup does not
			/// take ownership of native__this, which Java still holds.
			/// </summary>
			static bool n_GetCustomTabsEnabled (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.CustomTabsEnabled;
			}

			static IntPtr id_getCustomTabsEnabled;
			public virtual unsafe bool CustomTabsEnabled {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getCustomTabsEnabled' and count(parameter)=0]"
				[Register ("getCustomTabsEnabled", "()Z", "GetGetCustomTabsEnabledHandler")]
				get {
					if (id_getCustomTabsEnabled == IntPtr.Zero)
						id_getCustomTabsEnabled = JNIEnv.GetMethodID (class_ref, "getCustomTabsEnabled", "()Z");
					try {

						// CallBooleanMethod returns the Java boolean of "()Z" as a C# bool, with
						// no reference to release; subclasses go through
						// CallNonvirtualBooleanMethod on ThresholdClass instead.
						if (GetType () == ThresholdType)
							return JNIEnv.CallBooleanMethod  (Handle, id_getCustomTabsEnabled);
						else
							return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCustomTabsEnabled", "()Z"));
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding DialogConfigurations, created on first request.
			/// </summary>
			static Delegate cb_getDialogConfigurations;
			static Delegate GetGetDialogConfigurationsHandler ()
			{
				if (cb_getDialogConfigurations == null)
					cb_getDialogConfigurations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDialogConfigurations);
				return cb_getDialogConfigurations;
			}

			/// <summary>
			/// Converts the overriding nested dictionary into a Java Map handle with
			/// JavaDictionary.ToLocalJniHandle, using the same generic arguments as the property so
			/// keys and inner maps match on both sides.
			/// </summary>
			static IntPtr n_GetDialogConfigurations (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JavaDictionary<string, System.Collections.Generic.IDictionary<string, global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig>>.ToLocalJniHandle ( __this.DialogConfigurations);
			}

			static IntPtr id_getDialogConfigurations;
			public virtual unsafe System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig>> DialogConfigurations {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getDialogConfigurations' and count(parameter)=0]"
				[Register ("getDialogConfigurations", "()Ljava/util/Map;", "GetGetDialogConfigurationsHandler")]
				get {
					if (id_getDialogConfigurations == IntPtr.Zero)
						id_getDialogConfigurations = JNIEnv.GetMethodID (class_ref, "getDialogConfigurations", "()Ljava/util/Map;");
					try {

						// A two-level map: each string key leads to another string-keyed
						// IDictionary whose values are DialogFeatureConfig wrappers. FromJniHandle
						// wraps the Java Map returned by getDialogConfigurations and takes over
						// its local reference; the element types come from the generic arguments.
						if (GetType () == ThresholdType)
							return global::Android.Runtime.JavaDictionary<string, System.Collections.Generic.IDictionary<string, global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig>>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getDialogConfigurations), JniHandleOwnership.TransferLocalRef);
						else
							return global::Android.Runtime.JavaDictionary<string, System.Collections.Generic.IDictionary<string, global::Xamarin.Facebook.Internal.Utility.DialogFeatureConfig>>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDialogConfigurations", "()Ljava/util/Map;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding ErrorClassification, built once.
			/// </summary>
			static Delegate cb_getErrorClassification;
			static Delegate GetGetErrorClassificationHandler ()
			{
				if (cb_getErrorClassification == null)
					cb_getErrorClassification = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetErrorClassification);
				return cb_getErrorClassification;
			}

			/// <summary>
			/// Returns the overriding classification object to Java as a local JNI reference.
			/// </summary>
			static IntPtr n_GetErrorClassification (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.ErrorClassification);
			}

			static IntPtr id_getErrorClassification;
			public virtual unsafe global::Xamarin.Facebook.Internal.FacebookRequestErrorClassification ErrorClassification {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getErrorClassification' and count(parameter)=0]"
				[Register ("getErrorClassification", "()Lcom/facebook/internal/FacebookRequestErrorClassification;", "GetGetErrorClassificationHandler")]
				get {
					if (id_getErrorClassification == IntPtr.Zero)
						id_getErrorClassification = JNIEnv.GetMethodID (class_ref, "getErrorClassification", "()Lcom/facebook/internal/FacebookRequestErrorClassification;");
					try {

						// Wraps the returned Java FacebookRequestErrorClassification in its
						// managed type, taking over the local reference so none is left behind.
						if (GetType () == ThresholdType)
							return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FacebookRequestErrorClassification> (JNIEnv.CallObjectMethod  (Handle, id_getErrorClassification), JniHandleOwnership.TransferLocalRef);
						else
							return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.FacebookRequestErrorClassification> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getErrorClassification", "()Lcom/facebook/internal/FacebookRequestErrorClassification;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding NuxContent, built on first request.
			/// </summary>
			static Delegate cb_getNuxContent;
			static Delegate GetGetNuxContentHandler ()
			{
				if (cb_getNuxContent == null)
					cb_getNuxContent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNuxContent);
				return cb_getNuxContent;
			}

			/// <summary>
			/// Same string conversion as n_GetDialogName, applied to NuxContent.
			/// </summary>
			static IntPtr n_GetNuxContent (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.NuxContent);
			}

			static IntPtr id_getNuxContent;
			public virtual unsafe string NuxContent {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getNuxContent' and count(parameter)=0]"
				[Register ("getNuxContent", "()Ljava/lang/String;", "GetGetNuxContentHandler")]
				get {
					if (id_getNuxContent == IntPtr.Zero)
						id_getNuxContent = JNIEnv.GetMethodID (class_ref, "getNuxContent", "()Ljava/lang/String;");
					try {

						// String getter with the usual split: virtual call for the exact type,
						// non-virtual call on ThresholdClass for subclasses.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNuxContent), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNuxContent", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding NuxEnabled; bool is passed across without conversion.
			/// </summary>
			static Delegate cb_getNuxEnabled;
			static Delegate GetGetNuxEnabledHandler ()
			{
				if (cb_getNuxEnabled == null)
					cb_getNuxEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetNuxEnabled);
				return cb_getNuxEnabled;
			}

			static bool n_GetNuxEnabled (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.NuxEnabled;
			}

			static IntPtr id_getNuxEnabled;
			public virtual unsafe bool NuxEnabled {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getNuxEnabled' and count(parameter)=0]"
				[Register ("getNuxEnabled", "()Z", "GetGetNuxEnabledHandler")]
				get {
					if (id_getNuxEnabled == IntPtr.Zero)
						id_getNuxEnabled = JNIEnv.GetMethodID (class_ref, "getNuxEnabled", "()Z");
					try {

						// Same boolean dispatch as CustomTabsEnabled, against the getNuxEnabled
						// method ID.
						if (GetType () == ThresholdType)
							return JNIEnv.CallBooleanMethod  (Handle, id_getNuxEnabled);
						else
							return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNuxEnabled", "()Z"));
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding SessionTimeoutInSeconds; the Func returns a plain int.
			/// </summary>
			static Delegate cb_getSessionTimeoutInSeconds;
			static Delegate GetGetSessionTimeoutInSecondsHandler ()
			{
				if (cb_getSessionTimeoutInSeconds == null)
					cb_getSessionTimeoutInSeconds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSessionTimeoutInSeconds);
				return cb_getSessionTimeoutInSeconds;
			}

			/// <summary>
			/// Returns the overridden int unchanged, since a C# int and a Java int are both 32-bit
			/// signed.
			/// </summary>
			static int n_GetSessionTimeoutInSeconds (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SessionTimeoutInSeconds;
			}

			static IntPtr id_getSessionTimeoutInSeconds;
			public virtual unsafe int SessionTimeoutInSeconds {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.FetchedAppSettings']/method[@name='getSessionTimeoutInSeconds' and count(parameter)=0]"
				[Register ("getSessionTimeoutInSeconds", "()I", "GetGetSessionTimeoutInSecondsHandler")]
				get {
					if (id_getSessionTimeoutInSeconds == IntPtr.Zero)
						id_getSessionTimeoutInSeconds = JNIEnv.GetMethodID (class_ref, "getSessionTimeoutInSeconds", "()I");
					try {

						// CallIntMethod returns the Java int of "()I" as-is; no range change or
						// reference handling takes place.
						if (GetType () == ThresholdType)
							return JNIEnv.CallIntMethod  (Handle, id_getSessionTimeoutInSeconds);
						else
							return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSessionTimeoutInSeconds", "()I"));
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding SupportsImplicitLogging, built lazily like the getters.
			/// </summary>
			static Delegate cb_supportsImplicitLogging;
			static Delegate GetSupportsImplicitLoggingHandler ()
			{
				if (cb_supportsImplicitLogging == null)
					cb_supportsImplicitLogging = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SupportsImplicitLogging);
				return cb_supportsImplicitLogging;
			}

			/// <summary>
			/// Calls the managed override and returns its bool to Java directly.
			/// </summary>
			static bool n_SupportsImplicitLogging (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.FetchedAppSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SupportsImplicitLogging ();
			}

			static IntPtr id_supportsImplicitLogging;
			[Register ("supportsImplicitLogging", "()Z", "GetSupportsImplicitLoggingHandler")]
			public virtual unsafe bool SupportsImplicitLogging ()
			{
				if (id_supportsImplicitLogging == IntPtr.Zero)
					id_supportsImplicitLogging = JNIEnv.GetMethodID (class_ref, "supportsImplicitLogging", "()Z");
				try {

					// Exposed as a method rather than a property, but dispatched the same way as
					// the boolean getters above.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_supportsImplicitLogging);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "supportsImplicitLogging", "()Z"));
				} finally {
				}
			}

		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$GraphMeRequestWithCacheCallback", DoNotGenerateAcw=true)]
		internal partial class IGraphMeRequestWithCacheCallbackInvoker : global::Java.Lang.Object, global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback {

			/// <summary>
			/// Java interface class, looked up once when this invoker type is initialized; Validate
			/// checks each handle passed to the constructor against it.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/facebook/internal/Utility$GraphMeRequestWithCacheCallback");

			/// <summary>
			/// Global reference to the runtime class of the wrapped Java object, not of the
			/// interface; created in the constructor, released in Dispose and returned as
			/// ThresholdClass.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides Java.Lang.Object.GetObject to return the interface type; transfer decides
			/// whether the reference passed in is taken over.
			/// </summary>
			public static new global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs as the argument to the base constructor, so a handle whose object does not
			/// implement the Java interface is rejected with InvalidCastException before any
			/// wrapper state exists; the message names the object's actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.facebook.internal.Utility.GraphMeRequestWithCacheCallback"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference and zeroes it before base cleanup; the zero check
			/// keeps a repeated Dispose from deleting the same reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference that is only valid in the current JNI
			/// frame, so it is promoted to a global reference for class_ref and the local one is
			/// deleted at once.
			/// </summary>
			public IGraphMeRequestWithCacheCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Uses the wrapped object's own class, so calls resolve against the Java class that
			/// implements the interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IGraphMeRequestWithCacheCallbackInvoker); }
			}

			/// <summary>
			/// Delegate registered for onFailure when a managed class implements
			/// IGraphMeRequestWithCacheCallback; the runtime finds its factory through the
			/// connector string on the interface method.
			/// </summary>
			static Delegate cb_onFailure_Lcom_facebook_FacebookException_;
#pragma warning disable 0169
			static Delegate GetOnFailure_Lcom_facebook_FacebookException_Handler ()
			{
				if (cb_onFailure_Lcom_facebook_FacebookException_ == null)
					cb_onFailure_Lcom_facebook_FacebookException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnFailure_Lcom_facebook_FacebookException_);
				return cb_onFailure_Lcom_facebook_FacebookException_;
			}

			/// <summary>
			/// Java's call to onFailure lands here: the callback object and the exception argument
			/// are both looked up without taking ownership, since Java still owns those references,
			/// and OnFailure then runs on the managed implementation.
			/// </summary>
			static void n_OnFailure_Lcom_facebook_FacebookException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Xamarin.Facebook.FacebookException p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.FacebookException> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnFailure (p0);
			}
#pragma warning restore 0169

			IntPtr id_onFailure_Lcom_facebook_FacebookException_;

			/// <summary>
			/// Delegate for onSuccess, built on first request and kept for later calls.
			/// </summary>
			static Delegate cb_onSuccess_Lorg_json_JSONObject_;
#pragma warning disable 0169
			static Delegate GetOnSuccess_Lorg_json_JSONObject_Handler ()
			{
				if (cb_onSuccess_Lorg_json_JSONObject_ == null)
					cb_onSuccess_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSuccess_Lorg_json_JSONObject_);
				return cb_onSuccess_Lorg_json_JSONObject_;
			}

			/// <summary>
			/// Same steps as the failure path, but the argument is wrapped as Org.Json.JSONObject
			/// and passed to OnSuccess.
			/// </summary>
			static void n_OnSuccess_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IGraphMeRequestWithCacheCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnSuccess (p0);
			}
#pragma warning restore 0169

			IntPtr id_onSuccess_Lorg_json_JSONObject_;
		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$Mapper", DoNotGenerateAcw=true)]
		internal partial class IMapperInvoker : global::Java.Lang.Object, global::Xamarin.Facebook.Internal.Utility.IMapper {

			/// <summary>
			/// Class lookup for Utility$Mapper, done once at type initialization and used by
			/// Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/facebook/internal/Utility$Mapper");

			IntPtr class_ref;

			/// <summary>
			/// Returns the handle as IMapper, with transfer deciding whether the reference is taken
			/// over.
			/// </summary>
			public static new global::Xamarin.Facebook.Internal.Utility.IMapper GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IMapper> (handle, transfer);
			}

			/// <summary>
			/// Rejects a handle whose Java object is not a Mapper before the base constructor
			/// stores it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.facebook.internal.Utility.Mapper"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference once and zeroes it, then lets the base class
			/// release the object itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class from a local to a global reference so it stays valid
			/// after this frame, then frees the local one.
			/// </summary>
			public IMapperInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IMapperInvoker); }
			}

			/// <summary>
			/// Delegate for apply when a managed class implements IMapper.
			/// </summary>
			static Delegate cb_apply_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetApply_Ljava_lang_Object_Handler ()
			{
				if (cb_apply_Ljava_lang_Object_ == null)
					cb_apply_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Apply_Ljava_lang_Object_);
				return cb_apply_Ljava_lang_Object_;
			}

			/// <summary>
			/// Runs the managed Apply on the wrapped argument and returns its result to Java as a
			/// new local reference; T and K are erased, so both input and output are plain
			/// Java.Lang.Object and the implementation must cast.
			/// </summary>
			static IntPtr n_Apply_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Internal.Utility.IMapper __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IMapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object __ret = __this.Apply (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			IntPtr id_apply_Ljava_lang_Object_;
		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$PermissionsPair", DoNotGenerateAcw=true)]
		public partial class PermissionsPair : global::Java.Lang.Object {

			/// <summary>
			/// Class cache for Utility$PermissionsPair, filled by class_ref on first use.
			/// </summary>
			internal static IntPtr java_class_handle;

			/// <summary>
			/// Protected, so instances come from wrapping Java objects or from subclasses.
			/// </summary>
			protected PermissionsPair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Hides Utility.class_ref so the permission getters are looked up on
			/// Utility$PermissionsPair.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/internal/Utility$PermissionsPair", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Utility.PermissionsPair); }
			}

			/// <summary>
			/// Delegate for an overriding DeclinedPermissions, built on first request.
			/// </summary>
			static Delegate cb_getDeclinedPermissions;
			static Delegate GetGetDeclinedPermissionsHandler ()
			{
				if (cb_getDeclinedPermissions == null)
					cb_getDeclinedPermissions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeclinedPermissions);
				return cb_getDeclinedPermissions;
			}

			/// <summary>
			/// Converts the overriding string list into a Java List handle through
			/// JavaList&lt;string&gt;.ToLocalJniHandle.
			/// </summary>
			static IntPtr n_GetDeclinedPermissions (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.PermissionsPair __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.PermissionsPair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JavaList<string>.ToLocalJniHandle ( __this.DeclinedPermissions);
			}

			static IntPtr id_getDeclinedPermissions;
			public virtual unsafe System.Collections.Generic.IList<string> DeclinedPermissions {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.PermissionsPair']/method[@name='getDeclinedPermissions' and count(parameter)=0]"
				[Register ("getDeclinedPermissions", "()Ljava/util/List;", "GetGetDeclinedPermissionsHandler")]
				get {
					if (id_getDeclinedPermissions == IntPtr.Zero)
						id_getDeclinedPermissions = JNIEnv.GetMethodID (class_ref, "getDeclinedPermissions", "()Ljava/util/List;");
					try {

						// JavaList<string>.FromJniHandle wraps the Java List returned by
						// getDeclinedPermissions as IList<string> and takes over its local
						// reference.
						if (GetType () == ThresholdType)
							return global::Android.Runtime.JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getDeclinedPermissions), JniHandleOwnership.TransferLocalRef);
						else
							return global::Android.Runtime.JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDeclinedPermissions", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for an overriding GrantedPermissions, built on first request.
			/// </summary>
			static Delegate cb_getGrantedPermissions;
			static Delegate GetGetGrantedPermissionsHandler ()
			{
				if (cb_getGrantedPermissions == null)
					cb_getGrantedPermissions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGrantedPermissions);
				return cb_getGrantedPermissions;
			}

			/// <summary>
			/// Same list conversion as n_GetDeclinedPermissions, for the granted side.
			/// </summary>
			static IntPtr n_GetGrantedPermissions (IntPtr jnienv, IntPtr native__this)
			{
				global::Xamarin.Facebook.Internal.Utility.PermissionsPair __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.PermissionsPair> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JavaList<string>.ToLocalJniHandle ( __this.GrantedPermissions);
			}

			static IntPtr id_getGrantedPermissions;
			public virtual unsafe System.Collections.Generic.IList<string> GrantedPermissions {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.internal']/class[@name='Utility.PermissionsPair']/method[@name='getGrantedPermissions' and count(parameter)=0]"
				[Register ("getGrantedPermissions", "()Ljava/util/List;", "GetGetGrantedPermissionsHandler")]
				get {
					if (id_getGrantedPermissions == IntPtr.Zero)
						id_getGrantedPermissions = JNIEnv.GetMethodID (class_ref, "getGrantedPermissions", "()Ljava/util/List;");
					try {

						// Same dispatch and wrapping as DeclinedPermissions, using the
						// getGrantedPermissions method ID.
						if (GetType () == ThresholdType)
							return global::Android.Runtime.JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getGrantedPermissions), JniHandleOwnership.TransferLocalRef);
						else
							return global::Android.Runtime.JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getGrantedPermissions", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$Predicate", DoNotGenerateAcw=true)]
		internal partial class IPredicateInvoker : global::Java.Lang.Object, global::Xamarin.Facebook.Internal.Utility.IPredicate {

			/// <summary>
			/// Class lookup for Utility$Predicate, done once at type initialization.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/facebook/internal/Utility$Predicate");

			IntPtr class_ref;

			public static new global::Xamarin.Facebook.Internal.Utility.IPredicate GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IPredicate> (handle, transfer);
			}

			/// <summary>
			/// Throws InvalidCastException for a handle whose Java object is not a Predicate,
			/// before the wrapper is built.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.facebook.internal.Utility.Predicate"));
				return handle;
			}

			/// <summary>
			/// Frees the global class reference once, guarded by the zero check, before base
			/// cleanup.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Keeps a global reference to the object's own class for ThresholdClass and deletes
			/// the temporary local one.
			/// </summary>
			public IPredicateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IPredicateInvoker); }
			}

			/// <summary>
			/// Delegate for apply on a managed IPredicate; its Func returns bool, unlike the
			/// mapper's object result.
			/// </summary>
			static Delegate cb_apply_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetApply_Ljava_lang_Object_Handler ()
			{
				if (cb_apply_Ljava_lang_Object_ == null)
					cb_apply_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Apply_Ljava_lang_Object_);
				return cb_apply_Ljava_lang_Object_;
			}

			/// <summary>
			/// Returns the managed predicate's bool directly; only the argument needs wrapping, and
			/// it is looked up without taking ownership.
			/// </summary>
			static bool n_Apply_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Xamarin.Facebook.Internal.Utility.IPredicate __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Internal.Utility.IPredicate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.Apply (p0);
				return __ret;
			}
#pragma warning restore 0169

			IntPtr id_apply_Ljava_lang_Object_;
		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$GraphMeRequestWithCacheCallback", "", "Xamarin.Facebook.Internal.Utility/IGraphMeRequestWithCacheCallbackInvoker")]
		public partial interface IGraphMeRequestWithCacheCallback : IJavaObject, IDisposable {

			/// <summary>
			/// The connector names the handler method and the invoker type holding it as "Type,
			/// Assembly", which is how a managed implementation of this interface gets onFailure
			/// bridged to Java.
			/// </summary>
			[Register ("onFailure", "(Lcom/facebook/FacebookException;)V", "GetOnFailure_Lcom_facebook_FacebookException_Handler:Xamarin.Facebook.Internal.Utility/IGraphMeRequestWithCacheCallbackInvoker, Xamarin.Facebook")]
			void OnFailure (global::Xamarin.Facebook.FacebookException p0);

			/// <summary>
			/// Receives the success result, wrapped as Org.Json.JSONObject, through the onSuccess
			/// handler of the same invoker.
			/// </summary>
			[Register ("onSuccess", "(Lorg/json/JSONObject;)V", "GetOnSuccess_Lorg_json_JSONObject_Handler:Xamarin.Facebook.Internal.Utility/IGraphMeRequestWithCacheCallbackInvoker, Xamarin.Facebook")]
			void OnSuccess (global::Org.Json.JSONObject p0);

		}

		[global::Java.Interop.JavaTypeParameters (new string [] {"T", "K"})]
		[global::Android.Runtime.Register ("com/facebook/internal/Utility$Mapper", "", "Xamarin.Facebook.Internal.Utility/IMapperInvoker")]
		public partial interface IMapper : IJavaObject, IDisposable {

			// The Java type parameters T and K are kept only in JavaTypeParameters; the managed
			// signature takes and returns Java.Lang.Object, so implementations convert to and from
			// their concrete types.
			[Register ("apply", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetApply_Ljava_lang_Object_Handler:Xamarin.Facebook.Internal.Utility/IMapperInvoker, Xamarin.Facebook")]
			global::Java.Lang.Object Apply (global::Java.Lang.Object p0);

		}

		[global::Android.Runtime.Register ("com/facebook/internal/Utility$Predicate", "", "Xamarin.Facebook.Internal.Utility/IPredicateInvoker")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public partial interface IPredicate : IJavaObject, IDisposable {

			// Returns the Java boolean of "(Ljava/lang/Object;)Z"; T is erased to
			// Java.Lang.Object, so implementations cast the argument themselves.
			[Register ("apply", "(Ljava/lang/Object;)Z", "GetApply_Ljava_lang_Object_Handler:Xamarin.Facebook.Internal.Utility/IPredicateInvoker, Xamarin.Facebook")]
			bool Apply (global::Java.Lang.Object p0);

		}
	}
}
