/*
 * Exposes the Java class com.facebook.internal.AnalyticsEvents to managed code: a constructor that
 * creates the Java object, the class lookup the binding runtime needs, and string constants paired
 * with the Java class's static fields. The constants are event names plus parameter keys and
 * values. As C# const values they are compiled into each caller, so changing one here requires
 * rebuilding callers and leaves the Java fields untouched. The class reference is found on first
 * use and cached in a static handle, which the constructor and ThresholdClass share.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.Internal
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.internal']/class[@name='AnalyticsEvents']"
	[global::Android.Runtime.Register ("com/facebook/internal/AnalyticsEvents", DoNotGenerateAcw=true)]
	public class AnalyticsEvents : global::Java.Lang.Object {

		/// <summary>
		/// Wraps an existing Java reference, for when a Java object of this class reaches managed
		/// code; transfer says whether ownership of the reference passes in.
		/// </summary>
		protected AnalyticsEvents (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public AnalyticsEvents () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base is given a zero handle, so a non-zero Handle here means a peer is already
			// bound; returning keeps a second Java object from being created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass is created from its own runtime type and the no-argument
				// signature, so the Java object matches that subclass; the exact type takes the
				// path below, using the known class and cached constructor ID.
				if (GetType () != typeof (AnalyticsEvents)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Creation is split in two: StartCreateInstance allocates the object and
					// SetHandle binds it to this peer, and only then does FinishCreateInstance run
					// the Java constructor.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				// Static constructor ID, shared by all instances and resolved once against
				// class_ref.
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
		/// Backing handle for class_ref; FindClass fills it on the first read and later reads reuse
		/// it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/internal/AnalyticsEvents", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AnalyticsEvents); }
		}

		/// <summary>
		/// Zero until the first direct AnalyticsEvents construction resolves it.
		/// </summary>
		static IntPtr id_ctor;
		// The following are fields from: com.facebook.internal.AnalyticsEvents

		[Register ("EVENT_DEVICE_SHARE_BUTTON_CREATE")]
		public const string EventDeviceShareButtonCreate = (string) "fb_device_share_button_create";

		/// <summary>
		/// Each Register attribute pairs a constant with the Java static field of that name; the
		/// value itself is a managed literal, and nothing here reads the Java field at run time.
		/// </summary>
		[Register ("EVENT_DEVICE_SHARE_BUTTON_DID_TAP")]
		public const string EventDeviceShareButtonDidTap = (string) "fb_device_share_button_did_tap";

		[Register ("EVENT_FRIEND_PICKER_USAGE")]
		public const string EventFriendPickerUsage = (string) "fb_friend_picker_usage";

		/// <summary>
		/// The like-button create and tap events follow the same fb_&lt;control&gt;_create /
		/// fb_&lt;control&gt;_did_tap pattern as the device share, login, send and share button
		/// constants.
		/// </summary>
		[Register ("EVENT_LIKE_BUTTON_CREATE")]
		public const string EventLikeButtonCreate = (string) "fb_like_button_create";

		[Register ("EVENT_LIKE_BUTTON_DID_TAP")]
		public const string EventLikeButtonDidTap = (string) "fb_like_button_did_tap";

		/// <summary>
		/// The EVENT_LIKE_VIEW_* values use fb_like_control rather than the like_view wording of
		/// their names, so trace them by value, not by name.
		/// </summary>
		[Register ("EVENT_LIKE_VIEW_CANNOT_PRESENT_DIALOG")]
		public const string EventLikeViewCannotPresentDialog = (string) "fb_like_control_cannot_present_dialog";

		[Register ("EVENT_LIKE_VIEW_DIALOG_DID_SUCCEED")]
		public const string EventLikeViewDialogDidSucceed = (string) "fb_like_control_dialog_did_succeed";

		[Register ("EVENT_LIKE_VIEW_DID_LIKE")]
		public const string EventLikeViewDidLike = (string) "fb_like_control_did_like";

		[Register ("EVENT_LIKE_VIEW_DID_PRESENT_DIALOG")]
		public const string EventLikeViewDidPresentDialog = (string) "fb_like_control_did_present_dialog";

		[Register ("EVENT_LIKE_VIEW_DID_PRESENT_FALLBACK")]
		public const string EventLikeViewDidPresentFallback = (string) "fb_like_control_did_present_fallback_dialog";

		[Register ("EVENT_LIKE_VIEW_DID_UNDO_QUICKLY")]
		public const string EventLikeViewDidUndoQuickly = (string) "fb_like_control_did_undo_quickly";

		[Register ("EVENT_LIKE_VIEW_DID_UNLIKE")]
		public const string EventLikeViewDidUnlike = (string) "fb_like_control_did_unlike";

		[Register ("EVENT_LIKE_VIEW_ERROR")]
		public const string EventLikeViewError = (string) "fb_like_control_error";

		/// <summary>
		/// Login button events; EventLoginViewUsage below is a separate usage event, not a third
		/// button event.
		/// </summary>
		[Register ("EVENT_LOGIN_BUTTON_CREATE")]
		public const string EventLoginButtonCreate = (string) "fb_login_button_create";

		[Register ("EVENT_LOGIN_BUTTON_DID_TAP")]
		public const string EventLoginButtonDidTap = (string) "fb_login_button_did_tap";

		[Register ("EVENT_LOGIN_VIEW_USAGE")]
		public const string EventLoginViewUsage = (string) "fb_login_view_usage";

		/// <summary>
		/// Start and complete events for native dialogs; the two native login events further down
		/// use their own fb_dialogs_native_login_dialog_ values.
		/// </summary>
		[Register ("EVENT_NATIVE_DIALOG_COMPLETE")]
		public const string EventNativeDialogComplete = (string) "fb_native_dialog_complete";

		[Register ("EVENT_NATIVE_DIALOG_START")]
		public const string EventNativeDialogStart = (string) "fb_native_dialog_start";

		/// <summary>
		/// Every EVENT_NATIVE_DIALOG_TYPE_* value begins fb_dialogs_present_ followed by the action
		/// and an optional content kind, for example fb_dialogs_present_share_photo for the
		/// photo-share type.
		/// </summary>
		[Register ("EVENT_NATIVE_DIALOG_TYPE_LIKE")]
		public const string EventNativeDialogTypeLike = (string) "fb_dialogs_present_like";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_MESSAGE")]
		public const string EventNativeDialogTypeMessage = (string) "fb_dialogs_present_message";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_OG_MESSAGE")]
		public const string EventNativeDialogTypeOgMessage = (string) "fb_dialogs_present_message_og";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_OG_SHARE")]
		public const string EventNativeDialogTypeOgShare = (string) "fb_dialogs_present_share_og";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_PHOTO_MESSAGE")]
		public const string EventNativeDialogTypePhotoMessage = (string) "fb_dialogs_present_message_photo";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_PHOTO_SHARE")]
		public const string EventNativeDialogTypePhotoShare = (string) "fb_dialogs_present_share_photo";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_SHARE")]
		public const string EventNativeDialogTypeShare = (string) "fb_dialogs_present_share";

		[Register ("EVENT_NATIVE_DIALOG_TYPE_VIDEO_SHARE")]
		public const string EventNativeDialogTypeVideoShare = (string) "fb_dialogs_present_share_video";

		/// <summary>
		/// The native login pair ends in _complete and _start; the matching time keys appear among
		/// the parameter constants below.
		/// </summary>
		[Register ("EVENT_NATIVE_LOGIN_DIALOG_COMPLETE")]
		public const string EventNativeLoginDialogComplete = (string) "fb_dialogs_native_login_dialog_complete";

		[Register ("EVENT_NATIVE_LOGIN_DIALOG_START")]
		public const string EventNativeLoginDialogStart = (string) "fb_dialogs_native_login_dialog_start";

		[Register ("EVENT_PLACE_PICKER_USAGE")]
		public const string EventPlacePickerUsage = (string) "fb_place_picker_usage";

		[Register ("EVENT_SEND_BUTTON_CREATE")]
		public const string EventSendButtonCreate = (string) "fb_send_button_create";

		[Register ("EVENT_SEND_BUTTON_DID_TAP")]
		public const string EventSendButtonDidTap = (string) "fb_send_button_did_tap";

		[Register ("EVENT_SHARE_BUTTON_CREATE")]
		public const string EventShareButtonCreate = (string) "fb_share_button_create";

		[Register ("EVENT_SHARE_BUTTON_DID_TAP")]
		public const string EventShareButtonDidTap = (string) "fb_share_button_did_tap";

		/// <summary>
		/// EventShareDialogShow and ParameterShareDialogShow hold the same string,
		/// fb_share_dialog_show, so an event name and a parameter key can coincide.
		/// </summary>
		[Register ("EVENT_SHARE_DIALOG_SHOW")]
		public const string EventShareDialogShow = (string) "fb_share_dialog_show";

		/// <summary>
		/// The name says SHARE_RESULT, but the value is fb_share_dialog_result.
		/// </summary>
		[Register ("EVENT_SHARE_RESULT")]
		public const string EventShareResult = (string) "fb_share_dialog_result";

		[Register ("EVENT_USER_SETTINGS_USAGE")]
		public const string EventUserSettingsUsage = (string) "fb_user_settings_vc_usage";

		[Register ("EVENT_WEB_LOGIN_COMPLETE")]
		public const string EventWebLoginComplete = (string) "fb_dialogs_web_login_dialog_complete";

		/// <summary>
		/// From here on, the constants are parameter keys and the values those keys take.
		/// </summary>
		[Register ("PARAMETER_ACTION_ID")]
		public const string ParameterActionId = (string) "action_id";

		[Register ("PARAMETER_APP_ID")]
		public const string ParameterAppId = (string) "app_id";

		[Register ("PARAMETER_CALL_ID")]
		public const string ParameterCallId = (string) "call_id";

		[Register ("PARAMETER_DIALOG_OUTCOME")]
		public const string ParameterDialogOutcome = (string) "fb_dialog_outcome";

		/// <summary>
		/// The four DIALOG_OUTCOME_VALUE constants are capitalized, for example Cancelled, while
		/// the SHARE_OUTCOME values are lowercase, so an ordinal comparison between the two sets
		/// never matches.
		/// </summary>
		[Register ("PARAMETER_DIALOG_OUTCOME_VALUE_CANCELLED")]
		public const string ParameterDialogOutcomeValueCancelled = (string) "Cancelled";

		[Register ("PARAMETER_DIALOG_OUTCOME_VALUE_COMPLETED")]
		public const string ParameterDialogOutcomeValueCompleted = (string) "Completed";

		[Register ("PARAMETER_DIALOG_OUTCOME_VALUE_FAILED")]
		public const string ParameterDialogOutcomeValueFailed = (string) "Failed";

		[Register ("PARAMETER_DIALOG_OUTCOME_VALUE_UNKNOWN")]
		public const string ParameterDialogOutcomeValueUnknown = (string) "Unknown";

		[Register ("PARAMETER_LIKE_VIEW_AUXILIARY_POSITION")]
		public const string ParameterLikeViewAuxiliaryPosition = (string) "auxiliary_position";

		[Register ("PARAMETER_LIKE_VIEW_CURRENT_ACTION")]
		public const string ParameterLikeViewCurrentAction = (string) "current_action";

		/// <summary>
		/// ParameterLikeViewErrorJson and ParameterShareOutcomeError both hold error, so the same
		/// string acts as a key in one place and a value in another.
		/// </summary>
		[Register ("PARAMETER_LIKE_VIEW_ERROR_JSON")]
		public const string ParameterLikeViewErrorJson = (string) "error";

		[Register ("PARAMETER_LIKE_VIEW_HORIZONTAL_ALIGNMENT")]
		public const string ParameterLikeViewHorizontalAlignment = (string) "horizontal_alignment";

		[Register ("PARAMETER_LIKE_VIEW_OBJECT_ID")]
		public const string ParameterLikeViewObjectId = (string) "object_id";

		[Register ("PARAMETER_LIKE_VIEW_OBJECT_TYPE")]
		public const string ParameterLikeViewObjectType = (string) "object_type";

		[Register ("PARAMETER_LIKE_VIEW_STYLE")]
		public const string ParameterLikeViewStyle = (string) "style";

		/// <summary>
		/// Complete- and start-time keys for the native login dialog, paired with the two native
		/// login events above.
		/// </summary>
		[Register ("PARAMETER_NATIVE_LOGIN_DIALOG_COMPLETE_TIME")]
		public const string ParameterNativeLoginDialogCompleteTime = (string) "fb_native_login_dialog_complete_time";

		[Register ("PARAMETER_NATIVE_LOGIN_DIALOG_START_TIME")]
		public const string ParameterNativeLoginDialogStartTime = (string) "fb_native_login_dialog_start_time";

		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_OPENGRAPH")]
		public const string ParameterShareDialogContentOpengraph = (string) "open_graph";

		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_PHOTO")]
		public const string ParameterShareDialogContentPhoto = (string) "photo";

		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_STATUS")]
		public const string ParameterShareDialogContentStatus = (string) "status";

		/// <summary>
		/// Key for the share content type; the open_graph, photo, status, video and unknown
		/// constants around it are its candidate values.
		/// </summary>
		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_TYPE")]
		public const string ParameterShareDialogContentType = (string) "fb_share_dialog_content_type";

		/// <summary>
		/// Three constants hold lowercase unknown (content, show and share outcome), so the value
		/// alone does not show which key it came from.
		/// </summary>
		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_UNKNOWN")]
		public const string ParameterShareDialogContentUnknown = (string) "unknown";

		[Register ("PARAMETER_SHARE_DIALOG_CONTENT_VIDEO")]
		public const string ParameterShareDialogContentVideo = (string) "video";

		[Register ("PARAMETER_SHARE_DIALOG_SHOW")]
		public const string ParameterShareDialogShow = (string) "fb_share_dialog_show";

		/// <summary>
		/// Show-mode values automatic, native, web and unknown, which go with the
		/// fb_share_dialog_show key.
		/// </summary>
		[Register ("PARAMETER_SHARE_DIALOG_SHOW_AUTOMATIC")]
		public const string ParameterShareDialogShowAutomatic = (string) "automatic";

		[Register ("PARAMETER_SHARE_DIALOG_SHOW_NATIVE")]
		public const string ParameterShareDialogShowNative = (string) "native";

		[Register ("PARAMETER_SHARE_DIALOG_SHOW_UNKNOWN")]
		public const string ParameterShareDialogShowUnknown = (string) "unknown";

		[Register ("PARAMETER_SHARE_DIALOG_SHOW_WEB")]
		public const string ParameterShareDialogShowWeb = (string) "web";

		[Register ("PARAMETER_SHARE_ERROR_MESSAGE")]
		public const string ParameterShareErrorMessage = (string) "error_message";

		/// <summary>
		/// Share outcome key; its values are cancelled, error, succeeded and unknown.
		/// </summary>
		[Register ("PARAMETER_SHARE_OUTCOME")]
		public const string ParameterShareOutcome = (string) "fb_share_dialog_outcome";

		[Register ("PARAMETER_SHARE_OUTCOME_CANCELLED")]
		public const string ParameterShareOutcomeCancelled = (string) "cancelled";

		[Register ("PARAMETER_SHARE_OUTCOME_ERROR")]
		public const string ParameterShareOutcomeError = (string) "error";

		[Register ("PARAMETER_SHARE_OUTCOME_SUCCEEDED")]
		public const string ParameterShareOutcomeSucceeded = (string) "succeeded";

		[Register ("PARAMETER_SHARE_OUTCOME_UNKNOWN")]
		public const string ParameterShareOutcomeUnknown = (string) "unknown";

		/// <summary>
		/// Web login keys, which share the fb_web_login_ prefix and pair with
		/// EventWebLoginComplete.
		/// </summary>
		[Register ("PARAMETER_WEB_LOGIN_E2E")]
		public const string ParameterWebLoginE2e = (string) "fb_web_login_e2e";

		[Register ("PARAMETER_WEB_LOGIN_SWITCHBACK_TIME")]
		public const string ParameterWebLoginSwitchbackTime = (string) "fb_web_login_switchback_time";

	}
}
