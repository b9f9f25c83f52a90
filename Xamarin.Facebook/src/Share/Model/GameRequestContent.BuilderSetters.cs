/*
 * Lets managed code fill a game request builder by forwarding each setter to the Java Builder over
 * JNI. Every method caches its method ID on first call and turns its argument into a JNI value;
 * strings and lists become temporary Java objects. It calls Java virtually unless the instance is
 * a managed subclass, then wraps the Builder Java returns so calls can be chained, as in
 * builder.SetTitle(t).SetMessage(m). Temporary Java objects are released in finally blocks whether
 * the call returns or throws.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Xamarin.Facebook.Share.Model
{
	public sealed partial class GameRequestContent {

		// The builder's setters, each returning the builder; their JNI callbacks and method ID
		// fields are in GameRequestContent.cs.
		public partial class Builder {

			/// <summary>
			/// Overload taking a Parcel. The JNI signature, not the C# name, selects which Java
			/// readFrom runs, so this overload keeps its own cached ID field.
			/// </summary>
			[Register ("readFrom", "(Landroid/os/Parcel;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetReadFrom_Landroid_os_Parcel_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder ReadFrom (global::Android.OS.Parcel parcel)
			{
				// A zero field means the ID has not been looked up yet. After the first call the
				// stored ID is reused, because method IDs stay valid while the class is loaded.
				if (id_readFrom_Landroid_os_Parcel_ == IntPtr.Zero)
					id_readFrom_Landroid_os_Parcel_ = JNIEnv.GetMethodID (class_ref, "readFrom", "(Landroid/os/Parcel;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				try {
					// The one-slot argument array lives on the stack and is freed when the method
					// returns, so a call makes no heap allocation for its arguments.
					JValue* __args = stackalloc JValue [1];
					// The Parcel goes across as its existing Java reference, so no temporary
					// reference needs deleting afterwards.
					__args [0] = new JValue (parcel);
					// When the object is exactly a Builder, a virtual call lets Java pick the
					// implementation. For a managed subclass, a virtual call could come back into
					// that subclass's override and recurse, so the else branch calls Builder's own
					// implementation non-virtually and resolves its ID on each call.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_readFrom_Landroid_os_Parcel_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "readFrom", "(Landroid/os/Parcel;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Overload taking a GameRequestContent; its distinct JNI signature needs a cached ID
			/// field separate from the Parcel overload's.
			/// </summary>
			[Register ("readFrom", "(Lcom/facebook/share/model/GameRequestContent;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetReadFrom_Lcom_facebook_share_model_GameRequestContent_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder ReadFrom (global::Xamarin.Facebook.Share.Model.GameRequestContent content)
			{
				if (id_readFrom_Lcom_facebook_share_model_GameRequestContent_ == IntPtr.Zero)
					id_readFrom_Lcom_facebook_share_model_GameRequestContent_ = JNIEnv.GetMethodID (class_ref, "readFrom", "(Lcom/facebook/share/model/GameRequestContent;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// The content object is passed by its own handle, and the caller keeps
					// ownership of it.
					__args [0] = new JValue (content);
					// The returned local reference goes to GetObject with TransferLocalRef, which
					// takes it over, so the result needs no DeleteLocalRef here.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_readFrom_Lcom_facebook_share_model_GameRequestContent_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "readFrom", "(Lcom/facebook/share/model/GameRequestContent;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// ActionType is a bound Java object, per the object-typed signature, so it crosses by
			/// handle with no conversion step.
			/// </summary>
			[Register ("setActionType", "(Lcom/facebook/share/model/GameRequestContent$ActionType;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetActionType (global::Xamarin.Facebook.Share.Model.GameRequestContent.ActionType actionType)
			{
				// Each setter caches its ID in its own field, so a lookup for one setter never
				// serves another.
				if (id_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_ == IntPtr.Zero)
					id_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_ = JNIEnv.GetMethodID (class_ref, "setActionType", "(Lcom/facebook/share/model/GameRequestContent$ActionType;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// Passing the wrapper uses its existing Java reference, so nothing temporary
					// is created and nothing is deleted below.
					__args [0] = new JValue (actionType);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setActionType_Lcom_facebook_share_model_GameRequestContent_ActionType_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setActionType", "(Lcom/facebook/share/model/GameRequestContent$ActionType;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// String setter: the managed string must become a Java string before Java can receive
			/// it.
			/// </summary>
			[Register ("setData", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetData_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetData (string data)
			{
				if (id_setData_Ljava_lang_String_ == IntPtr.Zero)
					id_setData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setData", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// NewString creates a local reference. It is made before the try block, so the
				// finally block only runs once that reference exists.
				IntPtr native_data = JNIEnv.NewString (data);
				try {
					JValue* __args = stackalloc JValue [1];
					// The JValue carries the new Java string's reference, not the managed string.
					__args [0] = new JValue (native_data);
					// Same dispatch rule as the other setters: virtual for an exact Builder,
					// non-virtual for a managed subclass.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setData_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setData", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting here, even when the Java call throws, stops repeated calls from
					// piling up local references in the current JNI frame, whose capacity is
					// limited.
					JNIEnv.DeleteLocalRef (native_data);
				}
			}

			/// <summary>
			/// Filters is another bound Java object passed by handle, so this setter has no
			/// temporary to release.
			/// </summary>
			[Register ("setFilters", "(Lcom/facebook/share/model/GameRequestContent$Filters;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetFilters_Lcom_facebook_share_model_GameRequestContent_Filters_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetFilters (global::Xamarin.Facebook.Share.Model.GameRequestContent.Filters filters)
			{
				if (id_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_ == IntPtr.Zero)
					id_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_ = JNIEnv.GetMethodID (class_ref, "setFilters", "(Lcom/facebook/share/model/GameRequestContent$Filters;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// Passed as the wrapper's existing reference; the caller's Filters object
					// stays valid after the call.
					__args [0] = new JValue (filters);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setFilters_Lcom_facebook_share_model_GameRequestContent_Filters_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFilters", "(Lcom/facebook/share/model/GameRequestContent$Filters;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Same sequence as SetData: convert the string, call Java, then delete the temporary
			/// Java string.
			/// </summary>
			[Register ("setMessage", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetMessage_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetMessage (string message)
			{
				if (id_setMessage_Ljava_lang_String_ == IntPtr.Zero)
					id_setMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setMessage", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// Local reference to a fresh Java copy of the message, owned by this method until
				// the finally block.
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_message);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setMessage_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMessage", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting this local reference does not affect any reference Java code took
					// for itself while handling the call.
					JNIEnv.DeleteLocalRef (native_message);
				}
			}

			/// <summary>
			/// Sets the object ID through the same convert, call and delete sequence as the other
			/// string setters.
			/// </summary>
			[Register ("setObjectId", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetObjectId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetObjectId (string objectId)
			{
				if (id_setObjectId_Ljava_lang_String_ == IntPtr.Zero)
					id_setObjectId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setObjectId", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// Creates the temporary Java string that the finally block below deletes.
				IntPtr native_objectId = JNIEnv.NewString (objectId);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_objectId);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setObjectId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setObjectId", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed whether the call succeeded or threw, so no local reference outlives
					// the method.
					JNIEnv.DeleteLocalRef (native_objectId);
				}
			}

			/// <summary>
			/// List setter: the managed IList of strings must become a Java java.util.List before
			/// the call.
			/// </summary>
			[Register ("setRecipients", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetRecipients_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetRecipients (global::System.Collections.Generic.IList<string> recipients)
			{
				if (id_setRecipients_Ljava_util_List_ == IntPtr.Zero)
					id_setRecipients_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setRecipients", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// ToLocalJniHandle returns a local reference to a Java list built from the managed
				// one, so it is deleted in the finally block, just like the strings.
				IntPtr native_recipients = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (recipients);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_recipients);
					// The wrapped result is the Builder Java returns, which keeps chaining
					// possible after setting recipients.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setRecipients_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRecipients", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the temporary Java list; the managed recipients list is not
					// touched.
					JNIEnv.DeleteLocalRef (native_recipients);
				}
			}

			/// <summary>
			/// Same list conversion and cleanup as SetRecipients, with its own cached ID.
			/// </summary>
			[Register ("setSuggestions", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetSuggestions_Ljava_util_List_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetSuggestions (global::System.Collections.Generic.IList<string> suggestions)
			{
				if (id_setSuggestions_Ljava_util_List_ == IntPtr.Zero)
					id_setSuggestions_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setSuggestions", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// A local reference to a temporary Java list, owned by this method until the
				// finally block.
				IntPtr native_suggestions = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (suggestions);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_suggestions);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setSuggestions_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSuggestions", "(Ljava/util/List;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed on both the normal and the exception path.
					JNIEnv.DeleteLocalRef (native_suggestions);
				}
			}

			/// <summary>
			/// Title setter, with the same string conversion and cleanup as the other string
			/// setters.
			/// </summary>
			[Register ("setTitle", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetTitle_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetTitle (string title)
			{
				if (id_setTitle_Ljava_lang_String_ == IntPtr.Zero)
					id_setTitle_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTitle", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// The Java string exists only for this call and is deleted in the finally block.
				IntPtr native_title = JNIEnv.NewString (title);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_title);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setTitle_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitle", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting here keeps repeated title updates from growing the local reference
					// table.
					JNIEnv.DeleteLocalRef (native_title);
				}
			}

			/// <summary>
			/// The C# parameter is named toValue, and the Java method it reaches is setTo, as the
			/// signature shows.
			/// </summary>
			[Register ("setTo", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;", "GetSetTo_Ljava_lang_String_Handler")]
			public virtual unsafe global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder SetTo (string toValue)
			{
				if (id_setTo_Ljava_lang_String_ == IntPtr.Zero)
					id_setTo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTo", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;");
				// Converted to a Java string local reference before the try block, so the finally
				// block can always delete it.
				IntPtr native_toValue = JNIEnv.NewString (toValue);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_toValue);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallObjectMethod (Handle, id_setTo_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.Share.Model.GameRequestContent.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTo", "(Ljava/lang/String;)Lcom/facebook/share/model/GameRequestContent$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// The last temporary release in these setters; every string and list setter
					// follows this same cleanup.
					JNIEnv.DeleteLocalRef (native_toValue);
				}
			}
		}
	}
}
