using Android.Runtime;
using BraneVel.MediationSDK.Logger;
using BraneVel.MediationSDK.Model;
using System;

namespace BraneVel.MediationSDK.SDK
{
	/// <summary>
	/// Java peer that forwards each RewardedVideoListener callback to the matching handler field.
	/// </summary>
	[Register ("mono/com/lorvodor/mediationsdk/sdk/RewardedVideoListenerImplementor")]
	internal sealed class IRewardedVideoListenerImplementor : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IRewardedVideoListener {
		private object sender;
		public EventHandler OnRewardedVideoAdClosedHandler;
		public EventHandler OnRewardedVideoAdEndedHandler;
		public EventHandler OnRewardedVideoAdOpenedHandler;
		public EventHandler<RewardedVideoAdRewardedEventArgs> OnRewardedVideoAdRewardedHandler;
		public EventHandler<RewardedVideoAdShowFailedEventArgs> OnRewardedVideoAdShowFailedHandler;
		public EventHandler OnRewardedVideoAdStartedHandler;
		public EventHandler<RewardedVideoAvailabilityChangedEventArgs> OnRewardedVideoAvailabilityChangedHandler;
		/// <summary>
		/// True only when all seven handler fields are null.
		/// </summary>
		internal static bool __IsEmpty (IRewardedVideoListenerImplementor value)
		{
			return value.OnRewardedVideoAdClosedHandler  == null && value.OnRewardedVideoAdEndedHandler  == null && value.OnRewardedVideoAdOpenedHandler  == null && value.OnRewardedVideoAdRewardedHandler  == null && value.OnRewardedVideoAdShowFailedHandler  == null && value.OnRewardedVideoAdStartedHandler  == null && value.OnRewardedVideoAvailabilityChangedHandler  == null;
		}
		/// <summary>
		/// Creates the Java peer with "()V". The local reference passes to this object.
		/// </summary>
		public IRewardedVideoListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lorvodor/mediationsdk/sdk/RewardedVideoListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes Java construction after the managed object owns the handle.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnRewardedVideoAdClosed ()
		{
			// Copied to a local so a concurrent removal cannot null it between the check and the
			// call.
			EventHandler __h = OnRewardedVideoAdClosedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnRewardedVideoAdEnded ()
		{
			EventHandler __h = OnRewardedVideoAdEndedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnRewardedVideoAdOpened ()
		{
			EventHandler __h = OnRewardedVideoAdOpenedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// The Placement is passed to the event args as received, without conversion.
		/// </summary>
		public void OnRewardedVideoAdRewarded (global::BraneVel.MediationSDK.Model.Placement p0)
		{
			EventHandler<RewardedVideoAdRewardedEventArgs> __h = OnRewardedVideoAdRewardedHandler;
			if (__h != null)
				__h (sender, new RewardedVideoAdRewardedEventArgs (p0));
		}

		public void OnRewardedVideoAdShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			EventHandler<RewardedVideoAdShowFailedEventArgs> __h = OnRewardedVideoAdShowFailedHandler;
			if (__h != null)
				__h (sender, new RewardedVideoAdShowFailedEventArgs (p0));
		}

		public void OnRewardedVideoAdStarted ()
		{
			EventHandler __h = OnRewardedVideoAdStartedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// p0 is the new availability state as reported by Java.
		/// </summary>
		public void OnRewardedVideoAvailabilityChanged (bool p0)
		{
			EventHandler<RewardedVideoAvailabilityChangedEventArgs> __h = OnRewardedVideoAvailabilityChangedHandler;
			if (__h != null)
				__h (sender, new RewardedVideoAvailabilityChangedEventArgs (p0));
		}
	}
}
