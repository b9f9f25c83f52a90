using System;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedInterstitialListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/RewardedInterstitialListener", "", "BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerInvoker")]
	public interface IRewardedInterstitialListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedInterstitialListener']/method[@name='onInterstitialAdRewarded' and count(parameter)=0]"
		[Register ("onInterstitialAdRewarded", "()V", "GetOnInterstitialAdRewardedHandler:BraneVel.MediationSDK.SDK.IRewardedInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdRewarded ();

	}
}
