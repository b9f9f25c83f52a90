/*
 * Wraps an abstract Java token-tracker class so C# code can call its start, stop and
 * tracking-state members, and can subclass it to receive token-change callbacks. Calls out of C#
 * use lazily cached JNI method IDs. A plain wrapper makes a virtual Java call, while a managed
 * subclass makes a non-virtual call to the Java base method. Calls into C# arrive through static
 * n_ methods, reached via the handler names in the Register attributes. Each handler builds and
 * caches its delegate once, and each n_ method finds the managed peer of the Java object and calls
 * its virtual member. A nested broadcast-receiver wrapper follows the same callback pattern, and
 * an internal invoker type wraps Java instances of the abstract class.
 */
using System;
using Android.Runtime;

namespace Xamarin.Facebook {
	[global::Android.Runtime.Register ("com/facebook/AccessTokenTracker", DoNotGenerateAcw=true)]
	public abstract partial class AccessTokenTracker : global::Java.Lang.Object {


		/// <summary>
		/// Filled by JNIEnv.FindClass on the first class_ref access and reused after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/facebook/AccessTokenTracker", ref AccessTokenTracker.java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose own method bodies run in the non-virtual calls below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return AccessTokenTracker.class_ref; }
		}

		/// <summary>
		/// Each outbound call compares this with GetType(). Equal means a plain wrapper (the
		/// invoker overrides this to match itself), so the call dispatches virtually. Different
		/// means a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AccessTokenTracker); }
		}

		/// <summary>
		/// Wraps an existing Java object without running a Java constructor; transfer decides who
		/// owns the JNI reference.
		/// </summary>
		protected AccessTokenTracker (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Constructor method ID, looked up once and shared by all instances.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/constructor[@name='AccessTokenTracker' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public AccessTokenTracker ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, so no second Java instance
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// A managed subclass is created from its own generated Java class, so Java can
				// call back into its overrides, including OnCurrentAccessTokenChanged.
				if (GetType () != typeof (AccessTokenTracker)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);

			} finally {
			}
		}

		static Delegate cb_isTracking;
		static IntPtr id_isTracking;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='isTracking' and count(parameter)=0]"
		public virtual bool IsTracking {
			[Register ("isTracking", "()Z", "GetIsTrackingHandler")]
			get {
				// Resolved on first use and kept in a static field shared by all instances.
				if (id_isTracking == IntPtr.Zero)
					id_isTracking = JNIEnv.GetMethodID (class_ref, "isTracking", "()Z");
				try {
					// For a managed subclass the call is non-virtual and bound to ThresholdClass's
					// own isTracking. A base.IsTracking call from an override therefore runs the
					// Java implementation, instead of dispatching back through the Java peer to
					// n_IsTracking and the override again. That method ID is looked up on each
					// such call, not cached.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_isTracking);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isTracking", "()Z"));
				} finally {
				}
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static Delegate GetIsTrackingHandler ()
		{
			// The runtime reaches this handler through the name in the getter's Register
			// attribute. The delegate wrapping n_IsTracking is created on the first request and
			// reused.
			if (cb_isTracking == null)
				cb_isTracking = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTracking);
			return cb_isTracking;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static bool n_IsTracking (IntPtr jnienv, IntPtr native__this)
		{
			// Java calls this when isTracking runs on an object backed by managed code. GetObject
			// finds the managed peer without taking ownership of the reference, and the virtual
			// property then runs any override.
			AccessTokenTracker __this = global::Java.Lang.Object.GetObject<AccessTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsTracking;
		}

		/// <summary>
		/// The C# method is abstract, so there is no outbound method ID, only this cached delegate
		/// for calls coming from Java.
		/// </summary>
		static Delegate cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='onCurrentAccessTokenChanged' and count(parameter)=2 and parameter[1][@type='com.facebook.AccessToken'] and parameter[2][@type='com.facebook.AccessToken']]"
		[global::Android.Runtime.Register ("onCurrentAccessTokenChanged", "(Lcom/facebook/AccessToken;Lcom/facebook/AccessToken;)V", "GetOnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_Handler")]
		protected abstract void OnCurrentAccessTokenChanged (global::Xamarin.Facebook.AccessToken p0, global::Xamarin.Facebook.AccessToken p1);

		/// <summary>
		/// The delegate takes four IntPtrs: the JNI environment, the Java object and the two
		/// AccessToken references.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static Delegate GetOnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_Handler ()
		{
			if (cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ == null)
				cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_);
			return cb_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static void n_OnCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			AccessTokenTracker __this = global::Java.Lang.Object.GetObject<AccessTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both tokens are wrapped with DoNotTransfer because the references belong to the Java
			// caller. They are passed to the override in the order Java supplied them.
			global::Xamarin.Facebook.AccessToken p0 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Xamarin.Facebook.AccessToken p1 = global::Java.Lang.Object.GetObject<global::Xamarin.Facebook.AccessToken> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnCurrentAccessTokenChanged (p0, p1);
		}

		static Delegate cb_startTracking;
		static IntPtr id_startTracking;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='startTracking' and count(parameter)=0]"
		[Register ("startTracking", "()V", "GetStartTrackingHandler")]
		public virtual void StartTracking ()
		{
			// Same lazy ID lookup as IsTracking.
			if (id_startTracking == IntPtr.Zero)
				id_startTracking = JNIEnv.GetMethodID (class_ref, "startTracking", "()V");
			try {
				// Same split as IsTracking: virtual for plain wrappers, non-virtual to the Java
				// base body for subclasses, so base.StartTracking does not loop back.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_startTracking);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startTracking", "()V"));
			} finally {
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static Delegate GetStartTrackingHandler ()
		{
			// Delegate for calls from Java into a managed override, built once.
			if (cb_startTracking == null)
				cb_startTracking = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartTracking);
			return cb_startTracking;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static void n_StartTracking (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer of the Java object and runs the virtual StartTracking on
			// it.
			AccessTokenTracker __this = global::Java.Lang.Object.GetObject<AccessTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartTracking ();
		}

		static Delegate cb_stopTracking;
		static IntPtr id_stopTracking;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='stopTracking' and count(parameter)=0]"
		[Register ("stopTracking", "()V", "GetStopTrackingHandler")]
		public virtual void StopTracking ()
		{
			// Mirrors StartTracking, with its own cached method ID.
			if (id_stopTracking == IntPtr.Zero)
				id_stopTracking = JNIEnv.GetMethodID (class_ref, "stopTracking", "()V");
			try {
				// The non-virtual branch keeps base.StopTracking in an override from dispatching
				// back into the override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_stopTracking);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopTracking", "()V"));
			} finally {
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static Delegate GetStopTrackingHandler ()
		{
			// Built once, on the first request from the runtime.
			if (cb_stopTracking == null)
				cb_stopTracking = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopTracking);
			return cb_stopTracking;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
		static void n_StopTracking (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer without taking ownership and calls its virtual StopTracking.
			AccessTokenTracker __this = global::Java.Lang.Object.GetObject<AccessTokenTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopTracking ();
		}

		[global::Android.Runtime.Register ("com/facebook/AccessTokenTracker$CurrentAccessTokenBroadcastReceiver", DoNotGenerateAcw=true)]
		public partial class CurrentAccessTokenBroadcastReceiver : global::Android.Content.BroadcastReceiver {


			/// <summary>
			/// new hides BroadcastReceiver's cached class handle and class_ref, so this nested type
			/// resolves its own Java class, the inner class written with '$'.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/facebook/AccessTokenTracker$CurrentAccessTokenBroadcastReceiver", ref AccessTokenTracker.CurrentAccessTokenBroadcastReceiver.java_class_handle);
				}
			}

			/// <summary>
			/// Points the base at the nested Java class rather than the outer tracker's class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return AccessTokenTracker.CurrentAccessTokenBroadcastReceiver.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (AccessTokenTracker.CurrentAccessTokenBroadcastReceiver); }
			}


			/// <summary>
			/// Wraps an existing Java receiver instance; no Java constructor runs.
			/// </summary>
			protected CurrentAccessTokenBroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			static Delegate cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
			static IntPtr id_onReceive_Landroid_content_Context_Landroid_content_Intent_;

    		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
    		static Delegate GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler ()
    		{
    			// Handler for the Java onReceive callback, created once and cached for later
    			// registrations.
    			if (cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ == null)
    				cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnReceive_Landroid_content_Context_Landroid_content_Intent_);
    			return cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
    		}

    		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming rule violation", Justification = "Unable to change without breaking binary compatibility")]
    		static void n_OnReceive_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
    		{
    			// The Context and Intent are wrapped without taking ownership. The call then goes
    			// to OnReceive, which this type inherits from BroadcastReceiver, so a managed
    			// override receives it.
    			AccessTokenTracker.CurrentAccessTokenBroadcastReceiver __this = global::Java.Lang.Object.GetObject<AccessTokenTracker.CurrentAccessTokenBroadcastReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
    			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
    			global::Android.Content.Intent p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p1, JniHandleOwnership.DoNotTransfer);
    			__this.OnReceive (p0, p1);
    		}
		}

	}

	[global::Android.Runtime.Register ("com/facebook/AccessTokenTracker", DoNotGenerateAcw=true)]
	internal partial class AccessTokenTrackerInvoker : AccessTokenTracker {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.facebook']/class[@name='AccessTokenTracker']/method[@name='onCurrentAccessTokenChanged' and count(parameter)=2 and parameter[1][@type='com.facebook.AccessToken'] and parameter[2][@type='com.facebook.AccessToken']]"
		static IntPtr id_onCurrentAccessTokenChanged_Lcom_facebook_AccessToken_Lcom_facebook_AccessToken_;


		/// <summary>
		/// Lets a Java instance of the abstract class be handed to C# as an AccessTokenTracker,
		/// since the abstract class cannot be instantiated directly.
		/// </summary>
		public AccessTokenTrackerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Reporting its own type makes GetType() equal ThresholdType for invoker instances.
		/// Outbound calls in the base class then use virtual dispatch and run whatever the Java
		/// object implements.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AccessTokenTrackerInvoker); }
		}
	}
}
