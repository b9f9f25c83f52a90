using System;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/RewardedVideoListener", "", "BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker")]
	public interface IRewardedVideoListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdClosed' and count(parameter)=0]"
		[Register ("onRewardedVideoAdClosed", "()V", "GetOnRewardedVideoAdClosedHandler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdClosed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdEnded' and count(parameter)=0]"
		[Register ("onRewardedVideoAdEnded", "()V", "GetOnRewardedVideoAdEndedHandler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdEnded ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdOpened' and count(parameter)=0]"
		[Register ("onRewardedVideoAdOpened", "()V", "GetOnRewardedVideoAdOpenedHandler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdOpened ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdRewarded' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.model.Placement']]"
		[Register ("onRewardedVideoAdRewarded", "(Lcom/lorvodor/mediationsdk/model/Placement;)V", "GetOnRewardedVideoAdRewarded_Lcom_lorvodor_mediationsdk_model_Placement_Handler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdRewarded (global::BraneVel.MediationSDK.Model.Placement p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdShowFailed' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorError']]"
		[Register ("onRewardedVideoAdShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", "GetOnRewardedVideoAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAdStarted' and count(parameter)=0]"
		[Register ("onRewardedVideoAdStarted", "()V", "GetOnRewardedVideoAdStartedHandler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAdStarted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='RewardedVideoListener']/method[@name='onRewardedVideoAvailabilityChanged' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("onRewardedVideoAvailabilityChanged", "(Z)V", "GetOnRewardedVideoAvailabilityChanged_ZHandler:BraneVel.MediationSDK.SDK.IRewardedVideoListenerInvoker, LorvoDor.Android")]
		void OnRewardedVideoAvailabilityChanged (bool p0);

	}
}
