/*
 * Forwards the single rewarded-interstitial callback from its Java peer to the Handler delegate,
 * with the sender stored at construction as the event source; nothing happens while Handler is
 * null.
 */
using Android.Runtime;
using System;

namespace BraneVel.MediationSDK.SDK
{
	[Register ("mono/com/lorvodor/mediationsdk/sdk/RewardedInterstitialListenerImplementor")]
	internal sealed class IRewardedInterstitialListenerImplementor : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IRewardedInterstitialListener {
		private object sender;
		public EventHandler Handler;
		internal static bool __IsEmpty (IRewardedInterstitialListenerImplementor value)
		{
			// True only when Handler is unset.
			return value.Handler  == null;
		}
		public IRewardedInterstitialListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lorvodor/mediationsdk/sdk/RewardedInterstitialListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnInterstitialAdRewarded ()
		{
			// The local copy keeps a concurrent unsubscribe from nulling the delegate between the
			// check and the call.
			EventHandler __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}
	}
}
