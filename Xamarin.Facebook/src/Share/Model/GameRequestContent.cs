/*
 * Exposes a Java game-request share model to C# through JNI. It has a parcelable, read-only
 * content object whose getters forward to Java, a Builder that Java can call back into when it is
 * subclassed in C#, and two enums, ActionType and Filters, that mirror Java constants. Each
 * wrapper type caches its JNI class handle and its method and field IDs in static fields, filled
 * on first use and reused afterwards. Content is typically produced by calling the Builder's
 * setters and then Build, and is read through the getters after a JavaCast to GameRequestContent.
 * The native callback shims let Java reach managed overrides of the Builder's methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Xamarin.Facebook.Share.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']"
	[global::Android.Runtime.Register ("com/facebook/share/model/GameRequestContent", DoNotGenerateAcw=true)]
	public sealed partial class GameRequestContent : global::Java.Lang.Object, IShareModel, global::Android.OS.IParcelable {
		/// <summary>
		/// Zero until Creator first looks up the static CREATOR field ID, then reused for every
		/// later read.
		/// </summary>
		static IntPtr CREATOR_jfieldId;
		/// <summary>
		/// Class handle that FindClass fills in on first use; class_ref, and through it every ID
		/// lookup and static read in this outer class, depends on it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// The lookup by class name happens only while java_class_handle is still zero. Each nested
		/// type hides this with its own copy because each binds a different Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/share/model/GameRequestContent", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds exactly. Because the class is sealed, the instance type
		/// always matches ThresholdType.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GameRequestContent); }
		}

		/// <summary>
		/// Only the field ID is cached; the CREATOR object itself is fetched from Java on every
		/// access.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				if (CREATOR_jfieldId == IntPtr.Zero)
					CREATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CREATOR", "Landroid/os/Parcelable$Creator;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CREATOR_jfieldId);
				// TransferLocalRef hands the local reference from GetStaticObjectField to the
				// wrapper, which releases it. The caller is left holding no JNI reference.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Method ID for the Java getData getter, zero until the first read of Data.
		/// </summary>
		static IntPtr id_getData;
		public string Data {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getData' and count(parameter)=0]"
			[Register ("getData", "()Ljava/lang/String;", "GetGetDataHandler")]
			get {
				// Caching the ID avoids a lookup by name and signature on every property read. If
				// two threads race here, both store the same ID.
				if (id_getData == IntPtr.Zero) {
					id_getData = JNIEnv.GetMethodID (class_ref, "getData", "()Ljava/lang/String;");
				}

				try {
					// GetString turns the returned java.lang.String into a managed string, and
					// TransferLocalRef makes it release the local reference afterwards.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getData), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Message, ObjectId, Title and To follow the same path as Data, each with its own cached
		/// method ID and Java getter.
		/// </summary>
		static IntPtr id_getMessage;
		public string Message {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getMessage' and count(parameter)=0]"
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				if (id_getMessage == IntPtr.Zero) {
					id_getMessage = JNIEnv.GetMethodID (class_ref, "getMessage", "()Ljava/lang/String;");
				}

				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMessage), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getObjectId;
		public string ObjectId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getObjectId' and count(parameter)=0]"
			[Register ("getObjectId", "()Ljava/lang/String;", "GetGetObjectIdHandler")]
			get {
				if (id_getObjectId == IntPtr.Zero) {
					id_getObjectId = JNIEnv.GetMethodID (class_ref, "getObjectId", "()Ljava/lang/String;");
				}

				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getObjectId), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Method ID for getRecipients, cached the same way as the string getters.
		/// </summary>
		static IntPtr id_getRecipients;
		public IList<string> Recipients {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getRecipients' and count(parameter)=0]"
			[Register ("getRecipients", "()Ljava/util/List;", "GetGetRecipientsHandler")]
			get {
				if (id_getRecipients == IntPtr.Zero) {
					id_getRecipients = JNIEnv.GetMethodID (class_ref, "getRecipients", "()Ljava/util/List;");
				}

				try {
					// FromJniHandle wraps the returned java.util.List as an IList<string>. Every
					// read of this property makes a new Java call, so keep the result in a local
					// instead of reading the property repeatedly in a loop.
					return JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getRecipients), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getSuggestions;
		/// <summary>
		/// Same shape as Recipients, but it calls getSuggestions.
		/// </summary>
		public IList<string> Suggestions {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getSuggestions' and count(parameter)=0]"
			[Register ("getSuggestions", "()Ljava/util/List;", "GetGetSuggestionsHandler")]
			get {
				if (id_getSuggestions == IntPtr.Zero) {
					id_getSuggestions = JNIEnv.GetMethodID (class_ref, "getSuggestions", "()Ljava/util/List;");
				}

				try {
					return JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getSuggestions), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getTitle;
		public string Title {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getTitle' and count(parameter)=0]"
			[Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
			get {
				if (id_getTitle == IntPtr.Zero) {
					id_getTitle = JNIEnv.GetMethodID (class_ref, "getTitle", "()Ljava/lang/String;");
				}

				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTitle), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getTo;
		public string To {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getTo' and count(parameter)=0]"
			[Register ("getTo", "()Ljava/lang/String;", "GetGetToHandler")]
			get {
				if (id_getTo == IntPtr.Zero) {
					id_getTo = JNIEnv.GetMethodID (class_ref, "getTo", "()Ljava/lang/String;");
				}

				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTo), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Used when wrapping a handle that already exists on the Java side, as
		/// GetObject&lt;GameRequestContent&gt; does in the Builder callbacks. The transfer argument
		/// decides whether this wrapper takes over that reference.
		/// </summary>
		internal GameRequestContent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_describeContents;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public int DescribeContents ()
		{
			// Forwards to Java describeContents, which is part of the Parcelable contract this
			// class implements.
			if (id_describeContents == IntPtr.Zero)
				id_describeContents = JNIEnv.GetMethodID (class_ref, "describeContents", "()I");
			try {
				return JNIEnv.CallIntMethod (Handle, id_describeContents);
			} finally {
			}
		}

		static IntPtr id_getActionType;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getActionType' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getActionType", "()Lcom/facebook/share/model/GameRequestContent$ActionType;", "")]
		public global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType GetActionType ()
		{
			if (id_getActionType == IntPtr.Zero)
				id_getActionType = JNIEnv.GetMethodID (class_ref, "getActionType", "()Lcom/facebook/share/model/GameRequestContent$ActionType;");
			try {
				// GetObject wraps the enum constant returned by Java as an ActionType peer and
				// releases the local reference.
				return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (JNIEnv.CallObjectMethod (Handle, id_getActionType), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_getFilters;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent']/method[@name='getFilters' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getFilters", "()Lcom/facebook/share/model/GameRequestContent$Filters;", "")]
		public global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters GetFilters ()
		{
			if (id_getFilters == IntPtr.Zero)
				id_getFilters = JNIEnv.GetMethodID (class_ref, "getFilters", "()Lcom/facebook/share/model/GameRequestContent$Filters;");
			try {
				// Same as GetActionType, but it returns the Filters constant from getFilters.
				return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.Filters> (JNIEnv.CallObjectMethod (Handle, id_getFilters), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_writeToParcel_Landroid_os_Parcel_I;

		[global::Android.Runtime.Register ("com/facebook/share/model/GameRequestContent$ActionType", DoNotGenerateAcw=true)]
		public sealed partial class ActionType : global::Java.Lang.Enum {
			/// <summary>
			/// Field ID caches for the three constants exposed below; each is filled on the first
			/// read of its matching static property.
			/// </summary>
			static IntPtr ASKFOR_jfieldId;
			static IntPtr SEND_jfieldId;
			static IntPtr TURN_jfieldId;
			/// <summary>
			/// ActionType binds its own Java class, so it keeps a class handle separate from the
			/// outer class's.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/model/GameRequestContent$ActionType", ref java_class_handle);
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType report the ActionType Java class and managed type,
			/// matching exactly because the class is sealed.
			/// </summary>
			protected override global::System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ActionType); }
			}

			/// <summary>
			/// Each read performs a JNI static field fetch and returns a wrapper for the Java enum
			/// constant. Send and Turn below do the same with their own field IDs.
			/// </summary>
			[global::Android.Runtime.Register ("ASKFOR")]
			public static global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType Askfor {
				get {
					if (ASKFOR_jfieldId == IntPtr.Zero)
						ASKFOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ASKFOR", "Lcom/facebook/share/model/GameRequestContent$ActionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ASKFOR_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("SEND")]
			public static global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType Send {
				get {
					if (SEND_jfieldId == IntPtr.Zero)
						SEND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SEND", "Lcom/facebook/share/model/GameRequestContent$ActionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SEND_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TURN")]
			public static global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType Turn {
				get {
					if (TURN_jfieldId == IntPtr.Zero)
						TURN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TURN", "Lcom/facebook/share/model/GameRequestContent$ActionType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TURN_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Used by GetObject when it wraps an ActionType constant coming back from Java.
			/// </summary>
			internal ActionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.ActionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$ActionType;", "")]
			public static new Xamarin.Facebook.Share.Model.GameRequestContent.ActionType ValueOf (string name)
			{
				// Static method ID for valueOf, looked up once against ActionType's own class_ref.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$ActionType;");

				// NewString allocates a JNI local reference for name. The finally block deletes it
				// whether the call returns or throws, so repeated calls do not fill the local
				// reference table.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// Java's Enum.valueOf matches the exact constant name. For example,
					// ValueOf("SEND") yields the same constant that Send reads, while "send" makes
					// Java throw IllegalArgumentException, which surfaces here as an exception.
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.ActionType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/share/model/GameRequestContent$ActionType;", "")]
			public static new Xamarin.Facebook.Share.Model.GameRequestContent.ActionType[] Values ()
			{
				// Static method ID for values, cached on first call.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/share/model/GameRequestContent$ActionType;");
				try {
					// GetArray converts the returned Java array into a managed ActionType[] and
					// releases the array's local reference. Each call asks Java again.
					return (Xamarin.Facebook.Share.Model.GameRequestContent.ActionType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Xamarin.Facebook.Share.Model.GameRequestContent.ActionType));
				} finally {
				}
			}

		}
		[global::Android.Runtime.Register ("com/facebook/share/model/GameRequestContent$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object, IShareModelBuilder {
			/// <summary>
			/// The Builder's own class handle; Build also uses it through ThresholdClass for its
			/// non-virtual call.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/model/GameRequestContent$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// For a managed subclass of Builder, GetType() differs from ThresholdType. Build and
			/// the constructor branch on exactly that difference.
			/// </summary>
			protected override global::System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Wraps an existing Java Builder handle; the public constructor below is the one that
			/// creates a new Java object.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Method ID of the Java no-argument constructor, used only when the exact Builder type
			/// is instantiated.
			/// </summary>
			static IntPtr id_ctor;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.Builder']/constructor[@name='GameRequestContent.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle here means the runtime is attaching this managed peer to a
				// Java object that already exists. Creating a second Java instance would leave
				// that one without its peer.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// A managed subclass needs an instance of its own Java wrapper class, so Java
					// calls to build or the setters reach its overrides. StartCreateInstance by
					// type creates that instance through its ()V constructor.
					if (GetType () != typeof (Builder)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						return;
					}

					// Exact Builder type: construct the Java Builder directly with the cached
					// <init> method ID.
					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}

			/// <summary>
			/// Holds the delegate so it is created once and stays referenced while Java may still
			/// call it.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// The runtime calls this handler, named in Build's Register attribute, when it
			/// registers native methods for a subclass's Java wrapper. It returns the delegate
			/// pointing at n_Build.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point when Java calls build on an instance backed by a managed subclass.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer is used because Java still owns native__this; the shim only looks
				// up the managed peer.
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual Build so overrides run, then returns a new local reference for
				// Java to receive.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/facebook/share/model/GameRequestContent;", "GetBuildHandler")]
			public virtual unsafe global::Java.Lang.Object Build ()
			{
				// The result is typed as Java.Lang.Object, but the Java signature returns
				// GameRequestContent, so callers use JavaCast<GameRequestContent>() to read Title,
				// Recipients and the other getters.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/facebook/share/model/GameRequestContent;");
				try {
					// For an exact Builder, a virtual Java call is enough. For a subclass, a
					// virtual call would go to the wrapper's build, then into n_Build and the
					// override, so an override calling base.Build() would recurse without end. The
					// non-virtual call runs the Java Builder's own build instead, looking up its
					// method ID on ThresholdClass at each call.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Lcom/facebook/share/model/GameRequestContent;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_readFrom_Landroid_os_Parcel_;
			static IntPtr id_readFrom_Landroid_os_Parcel_;
#pragma warning disable 0169
			/// <summary>
			/// Handler registered for the Parcel overload of readFrom; it creates the delegate once
			/// and caches it.
			/// </summary>
			static Delegate GetReadFrom_Landroid_os_Parcel_Handler ()
			{
				if (cb_readFrom_Landroid_os_Parcel_ == null)
					cb_readFrom_Landroid_os_Parcel_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ReadFrom_Landroid_os_Parcel_);
				return cb_readFrom_Landroid_os_Parcel_;
			}

			/// <summary>
			/// Java calls this when it reads a builder's state from a Parcel for a managed
			/// subclass.
			/// </summary>
			static IntPtr n_ReadFrom_Landroid_os_Parcel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parcel)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The parcel stays owned by Java, so it is wrapped with DoNotTransfer and not
				// released here.
				global::Android.OS.Parcel p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_parcel, JniHandleOwnership.DoNotTransfer);
				// ReadFrom's result goes back to Java as a new local reference.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReadFrom (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_readFrom_Lcom_facebook_share_model_GameRequestContent_;
			static IntPtr id_readFrom_Lcom_facebook_share_model_GameRequestContent_;
#pragma warning disable 0169
			/// <summary>
			/// Handler for the readFrom overload that copies fields from an existing
			/// GameRequestContent.
			/// </summary>
			static Delegate GetReadFrom_Lcom_facebook_share_model_GameRequestContent_Handler ()
			{
				if (cb_readFrom_Lcom_facebook_share_model_GameRequestContent_ == null)
					cb_readFrom_Lcom_facebook_share_model_GameRequestContent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ReadFrom_Lcom_facebook_share_model_GameRequestContent_);
				return cb_readFrom_Lcom_facebook_share_model_GameRequestContent_;
			}

			static IntPtr n_ReadFrom_Lcom_facebook_share_model_GameRequestContent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_content)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the source content without taking ownership, since Java still holds that
				// reference.
				global::Xamarin.Facebook.Share.Model.GameRequestContent p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent> (native_content, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReadFrom (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_;
			static IntPtr id_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_;
#pragma warning disable 0169
			/// <summary>
			/// Each setter below pairs a cached delegate, a handler for registration and an n_
			/// shim. Each shim receives Java-owned arguments, converts them with DoNotTransfer and
			/// returns the setter's result as a new local reference.
			/// </summary>
			static Delegate GetSetActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_Handler ()
			{
				if (cb_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_ == null)
					cb_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_);
				return cb_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_;
			}

			static IntPtr n_SetActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_actionType)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The ActionType argument is looked up as a peer wrapper, not copied into a
				// managed value.
				global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType> (native_actionType, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetActionType (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setData_Ljava_lang_String_;
			static IntPtr id_setData_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetData_Ljava_lang_String_Handler ()
			{
				if (cb_setData_Ljava_lang_String_ == null)
					cb_setData_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetData_Ljava_lang_String_);
				return cb_setData_Ljava_lang_String_;
			}

			static IntPtr n_SetData_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetString with DoNotTransfer reads the Java string into a managed one and leaves
				// Java's reference alive.
				string p1 = JNIEnv.GetString (native_data, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetData (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_;
			static IntPtr id_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_;
#pragma warning disable 0169
			static Delegate GetSetFilters_Lcom_facebook_share_model_GameRequestContent_Filters_Handler ()
			{
				if (cb_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_ == null)
					cb_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFilters_Lcom_facebook_share_model_GameRequestContent_Filters_);
				return cb_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_;
			}

			static IntPtr n_SetFilters_Lcom_facebook_share_model_GameRequestContent_Filters_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filters)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Filters argument is wrapped the same way as ActionType in n_SetActionType.
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters> (native_filters, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFilters (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setMessage_Ljava_lang_String_;
			static IntPtr id_setMessage_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetMessage_Ljava_lang_String_Handler ()
			{
				if (cb_setMessage_Ljava_lang_String_ == null)
					cb_setMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMessage_Ljava_lang_String_);
				return cb_setMessage_Ljava_lang_String_;
			}

			static IntPtr n_SetMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the Java message string to a managed one without releasing Java's
				// reference, as in n_SetData.
				string p1 = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMessage (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setObjectId_Ljava_lang_String_;
			static IntPtr id_setObjectId_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetObjectId_Ljava_lang_String_Handler ()
			{
				if (cb_setObjectId_Ljava_lang_String_ == null)
					cb_setObjectId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetObjectId_Ljava_lang_String_);
				return cb_setObjectId_Ljava_lang_String_;
			}

			static IntPtr n_SetObjectId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_objectId)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the Java object ID string without releasing Java's reference, as in
				// n_SetData.
				string p1 = JNIEnv.GetString (native_objectId, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetObjectId (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setRecipients_Ljava_util_List_;
			static IntPtr id_setRecipients_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetRecipients_Ljava_util_List_Handler ()
			{
				if (cb_setRecipients_Ljava_util_List_ == null)
					cb_setRecipients_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRecipients_Ljava_util_List_);
				return cb_setRecipients_Ljava_util_List_;
			}

			static IntPtr n_SetRecipients_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_recipients)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// FromJniHandle wraps the incoming java.util.List as an IList<string> for
				// SetRecipients without taking ownership of the handle.
				global::System.Collections.Generic.IList<string> p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_recipients, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetRecipients (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setSuggestions_Ljava_util_List_;
			static IntPtr id_setSuggestions_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetSuggestions_Ljava_util_List_Handler ()
			{
				if (cb_setSuggestions_Ljava_util_List_ == null)
					cb_setSuggestions_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSuggestions_Ljava_util_List_);
				return cb_setSuggestions_Ljava_util_List_;
			}

			static IntPtr n_SetSuggestions_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_suggestions)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming suggestions list the same way as recipients, leaving Java's
				// reference alive.
				global::System.Collections.Generic.IList<string> p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_suggestions, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetSuggestions (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setTitle_Ljava_lang_String_;
			static IntPtr id_setTitle_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetTitle_Ljava_lang_String_Handler ()
			{
				if (cb_setTitle_Ljava_lang_String_ == null)
					cb_setTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetTitle_Ljava_lang_String_);
				return cb_setTitle_Ljava_lang_String_;
			}

			static IntPtr n_SetTitle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_title)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the Java title string without releasing Java's reference, as in
				// n_SetData.
				string p1 = JNIEnv.GetString (native_title, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetTitle (p1));
				return __ret;
			}
#pragma warning restore 0169

			static Delegate cb_setTo_Ljava_lang_String_;
			static IntPtr id_setTo_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetTo_Ljava_lang_String_Handler ()
			{
				if (cb_setTo_Ljava_lang_String_ == null)
					cb_setTo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetTo_Ljava_lang_String_);
				return cb_setTo_Ljava_lang_String_;
			}

			/// <summary>
			/// The parameter is called native_toValue, and the managed counterpart is SetTo.
			/// </summary>
			static IntPtr n_SetTo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_toValue)
			{
				global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder __this = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the recipient string without releasing Java's reference, as the other
				// string setters do.
				string p1 = JNIEnv.GetString (native_toValue, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetTo (p1));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The interface accepts any Java.Lang.Object. JavaCast&lt;GameRequestContent&gt;
			/// checks the Java type of p0 and throws when it is some other share model, so only
			/// matching content reaches the typed ReadFrom.
			/// </summary>
			Java.Lang.Object IShareModelBuilder.ReadFrom (Java.Lang.Object p0)
			{
				// The typed result is cast back to Java.Lang.Object to match the interface's
				// return type.
				return ReadFrom (p0.JavaCast<GameRequestContent> ()).JavaCast<Java.Lang.Object> ();
			}
			Java.Lang.Object IShareModelBuilder.ReadFrom (Android.OS.Parcel p0)
			{
				// The Parcel overload needs no argument cast; only the result is widened to
				// Java.Lang.Object.
				return ReadFrom (p0).JavaCast<Java.Lang.Object> ();
			}
		}

		[global::Android.Runtime.Register ("com/facebook/share/model/GameRequestContent$Filters", DoNotGenerateAcw=true)]
		public sealed partial class Filters : global::Java.Lang.Enum {
			/// <summary>
			/// Field ID caches for the two Filters constants, each filled on the first read of its
			/// property.
			/// </summary>
			static IntPtr APP_NON_USERS_jfieldId;
			static IntPtr APP_USERS_jfieldId;
			/// <summary>
			/// Filters binds a distinct Java class, so it keeps its own class handle, separate from
			/// the outer class and ActionType.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/share/model/GameRequestContent$Filters", ref java_class_handle);
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType report the Filters Java class and managed type,
			/// matching exactly because the class is sealed.
			/// </summary>
			protected override global::System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Filters); }
			}

			/// <summary>
			/// Each read fetches the Java static APP_NON_USERS field and wraps the constant it
			/// holds.
			/// </summary>
			[global::Android.Runtime.Register ("APP_NON_USERS")]
			public static global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters AppNonUsers {
				get {
					if (APP_NON_USERS_jfieldId == IntPtr.Zero)
						APP_NON_USERS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_NON_USERS", "Lcom/facebook/share/model/GameRequestContent$Filters;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APP_NON_USERS_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.Filters> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same as AppNonUsers, but it reads the APP_USERS field through its own cached ID.
			/// </summary>
			[global::Android.Runtime.Register ("APP_USERS")]
			public static global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters AppUsers {
				get {
					if (APP_USERS_jfieldId == IntPtr.Zero)
						APP_USERS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APP_USERS", "Lcom/facebook/share/model/GameRequestContent$Filters;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APP_USERS_jfieldId);
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.Filters> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Used by GetObject when it wraps a Filters constant coming back from Java, as
			/// GetFilters does.
			/// </summary>
			internal Filters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.Filters']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Filters;", "")]
			public static new Xamarin.Facebook.Share.Model.GameRequestContent.Filters ValueOf (string name)
			{
				// Static method ID for the Filters class's own valueOf, cached separately from
				// ActionType's.
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Filters;");

				// The local reference for name is deleted in the finally block even when Java
				// throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// Names must match exactly. For example, ValueOf("APP_USERS") gives the
					// constant that AppUsers reads, and any unknown name makes Java throw
					// IllegalArgumentException.
					return global::Java.Lang.Object.GetObject<Xamarin.Facebook.Share.Model.GameRequestContent.Filters> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_name)), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook.share.model']/class[@name='GameRequestContent.Filters']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/facebook/share/model/GameRequestContent$Filters;", "")]
			public static new Xamarin.Facebook.Share.Model.GameRequestContent.Filters[] Values ()
			{
				// Static method ID for values, looked up once against Filters' class_ref.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/facebook/share/model/GameRequestContent$Filters;");
				try {
					// GetArray builds a managed Filters[] from the returned Java array and
					// releases its local reference. Each call asks Java for a fresh array.
					return (Xamarin.Facebook.Share.Model.GameRequestContent.Filters[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (Xamarin.Facebook.Share.Model.GameRequestContent.Filters));
				} finally {
				}
			}

		}
	}
}
