/*
 * Exposes a Java class's event-name and event-parameter string constants to C#, and lets C# code
 * wrap or create instances of that Java class through JNI. The constants are C# compile-time
 * literals, so reading them never touches the Java runtime, and each Register attribute ties a
 * constant to the Java field it mirrors. Every event name starts with "fb_mobile_" and every
 * parameter key with "fb_". The yes and no parameter values are the strings "1" and "0", not
 * numbers. The rest is binding plumbing: a lazily found class reference feeds ThresholdClass and
 * the constructor, and the constructor caches a method ID before it creates the Java object.
 * Because const values are copied into calling assemblies at compile time, changing one here only
 * takes effect in code that is recompiled.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook.AppEvents {
	/// <summary>
	/// DoNotGenerateAcw=true keeps the build from generating a Java wrapper class for this type.
	/// The type maps onto the existing Java class named in the attribute, which must be present at
	/// run time for class_ref to resolve.
	/// </summary>
	[global::Android.Runtime.Register ("com/facebook/appevents/AppEventsConstants", DoNotGenerateAcw=true)]
	public class AppEventsConstants : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_ACHIEVED_LEVEL']"
		[Register ("EVENT_NAME_ACHIEVED_LEVEL")]
		public const string EventNameAchievedLevel = (string) "fb_mobile_level_achieved";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_ACTIVATED_APP']"
		[Register ("EVENT_NAME_ACTIVATED_APP")]
		public const string EventNameActivatedApp = (string) "fb_mobile_activate_app";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_ADDED_PAYMENT_INFO']"
		[Register ("EVENT_NAME_ADDED_PAYMENT_INFO")]
		public const string EventNameAddedPaymentInfo = (string) "fb_mobile_add_payment_info";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_ADDED_TO_CART']"
		[Register ("EVENT_NAME_ADDED_TO_CART")]
		public const string EventNameAddedToCart = (string) "fb_mobile_add_to_cart";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_ADDED_TO_WISHLIST']"
		[Register ("EVENT_NAME_ADDED_TO_WISHLIST")]
		public const string EventNameAddedToWishlist = (string) "fb_mobile_add_to_wishlist";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_COMPLETED_REGISTRATION']"
		[Register ("EVENT_NAME_COMPLETED_REGISTRATION")]
		public const string EventNameCompletedRegistration = (string) "fb_mobile_complete_registration";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_COMPLETED_TUTORIAL']"
		[Register ("EVENT_NAME_COMPLETED_TUTORIAL")]
		public const string EventNameCompletedTutorial = (string) "fb_mobile_tutorial_completion";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_DEACTIVATED_APP']"
		[Register ("EVENT_NAME_DEACTIVATED_APP")]
		public const string EventNameDeactivatedApp = (string) "fb_mobile_deactivate_app";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_INITIATED_CHECKOUT']"
		[Register ("EVENT_NAME_INITIATED_CHECKOUT")]
		public const string EventNameInitiatedCheckout = (string) "fb_mobile_initiated_checkout";

		/// <summary>
		/// Still mapped to its Java field but marked Obsolete, so any C# use gives a compiler
		/// warning with the message "deprecated". The value is still usable and is copied into
		/// callers like the other constants.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[Register ("EVENT_NAME_PURCHASED")]
		public const string EventNamePurchased = (string) "fb_mobile_purchase";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_RATED']"
		[Register ("EVENT_NAME_RATED")]
		public const string EventNameRated = (string) "fb_mobile_rate";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_SEARCHED']"
		[Register ("EVENT_NAME_SEARCHED")]
		public const string EventNameSearched = (string) "fb_mobile_search";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_SESSION_INTERRUPTIONS']"
		[Register ("EVENT_NAME_SESSION_INTERRUPTIONS")]
		public const string EventNameSessionInterruptions = (string) "fb_mobile_app_interruptions";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_SPENT_CREDITS']"
		[Register ("EVENT_NAME_SPENT_CREDITS")]
		public const string EventNameSpentCredits = (string) "fb_mobile_spent_credits";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_TIME_BETWEEN_SESSIONS']"
		[Register ("EVENT_NAME_TIME_BETWEEN_SESSIONS")]
		public const string EventNameTimeBetweenSessions = (string) "fb_mobile_time_between_sessions";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_UNLOCKED_ACHIEVEMENT']"
		[Register ("EVENT_NAME_UNLOCKED_ACHIEVEMENT")]
		public const string EventNameUnlockedAchievement = (string) "fb_mobile_achievement_unlocked";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_NAME_VIEWED_CONTENT']"
		[Register ("EVENT_NAME_VIEWED_CONTENT")]
		public const string EventNameViewedContent = (string) "fb_mobile_content_view";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_CONTENT_ID']"
		[Register ("EVENT_PARAM_CONTENT_ID")]
		public const string EventParamContentId = (string) "fb_content_id";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_CONTENT_TYPE']"
		[Register ("EVENT_PARAM_CONTENT_TYPE")]
		public const string EventParamContentType = (string) "fb_content_type";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_CURRENCY']"
		[Register ("EVENT_PARAM_CURRENCY")]
		public const string EventParamCurrency = (string) "fb_currency";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_DESCRIPTION']"
		[Register ("EVENT_PARAM_DESCRIPTION")]
		public const string EventParamDescription = (string) "fb_description";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_LEVEL']"
		[Register ("EVENT_PARAM_LEVEL")]
		public const string EventParamLevel = (string) "fb_level";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_MAX_RATING_VALUE']"
		[Register ("EVENT_PARAM_MAX_RATING_VALUE")]
		public const string EventParamMaxRatingValue = (string) "fb_max_rating_value";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_NUM_ITEMS']"
		[Register ("EVENT_PARAM_NUM_ITEMS")]
		public const string EventParamNumItems = (string) "fb_num_items";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_PAYMENT_INFO_AVAILABLE']"
		[Register ("EVENT_PARAM_PAYMENT_INFO_AVAILABLE")]
		public const string EventParamPaymentInfoAvailable = (string) "fb_payment_info_available";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_REGISTRATION_METHOD']"
		[Register ("EVENT_PARAM_REGISTRATION_METHOD")]
		public const string EventParamRegistrationMethod = (string) "fb_registration_method";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_SEARCH_STRING']"
		[Register ("EVENT_PARAM_SEARCH_STRING")]
		public const string EventParamSearchString = (string) "fb_search_string";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_SOURCE_APPLICATION']"
		[Register ("EVENT_PARAM_SOURCE_APPLICATION")]
		public const string EventParamSourceApplication = (string) "fb_mobile_launch_source";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_SUCCESS']"
		[Register ("EVENT_PARAM_SUCCESS")]
		public const string EventParamSuccess = (string) "fb_success";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_VALUE_NO']"
		[Register ("EVENT_PARAM_VALUE_NO")]
		public const string EventParamValueNo = (string) "0";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/field[@name='EVENT_PARAM_VALUE_YES']"
		[Register ("EVENT_PARAM_VALUE_YES")]
		public const string EventParamValueYes = (string) "1";

		/// <summary>
		/// JNIEnv.FindClass fills this through its ref argument on first use. It starts as
		/// IntPtr.Zero, and later reads reuse the stored reference instead of looking the class up
		/// again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every JNI lookup in this class goes through this property: ThresholdClass, the
		/// constructor's method ID and object creation. The class is therefore found lazily, the
		/// first time any of them runs.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/appevents/AppEventsConstants", ref AppEventsConstants.java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which managed type this binding stands for. Binding members compare GetType() with
		/// ThresholdType to choose between virtual and non-virtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return AppEventsConstants.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppEventsConstants); }
		}

		/// <summary>
		/// Used when a Java object already exists and only needs a managed wrapper, so no Java
		/// constructor runs. transfer says whether the wrapper takes ownership of the JNI reference
		/// passed in.
		/// </summary>
		protected AppEventsConstants (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// JNI method ID of the no-argument Java constructor. It is static, so it is looked up once
		/// and shared by every instance; IntPtr.Zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook.appevents']/class[@name='AppEventsConstants']/constructor[@name='AppEventsConstants' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public AppEventsConstants ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so a non-zero Handle here means a Java peer is
			// already attached. Returning keeps the constructor from creating a second Java
			// instance for this object.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// A managed subclass has its own generated Java class, so the instance is created
				// from GetType() rather than from the Java class named above. The Java object then
				// has the subclass's type, and Java calls to overridden members reach the managed
				// overrides.
				if (GetType () != typeof (AppEventsConstants)) {
					// SetHandle attaches the allocated but not yet constructed Java object to this
					// wrapper. TransferLocalRef gives the wrapper ownership of the local
					// reference.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Runs the "()V" constructor only after SetHandle, so the managed wrapper is
					// already attached while the Java constructor body executes.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					// Skips the direct path below, which would otherwise allocate a second Java
					// object.
					return;
				}
				// "<init>" with signature "()V" is the JNI name of a no-argument constructor. The
				// ID is resolved on first construction only.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// When the object is exactly this type, the Java class itself is instantiated with
				// the cached constructor ID, again attached before it is constructed.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				// Same two steps as the subclass path: allocate and attach first, then run the
				// Java constructor.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);

			} finally {
			}
		}
	}
}
