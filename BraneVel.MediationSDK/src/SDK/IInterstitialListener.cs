using System;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/InterstitialListener", "", "BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker")]
	public interface IInterstitialListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdClicked' and count(parameter)=0]"
		[Register ("onInterstitialAdClicked", "()V", "GetOnInterstitialAdClickedHandler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdClicked ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdClosed' and count(parameter)=0]"
		[Register ("onInterstitialAdClosed", "()V", "GetOnInterstitialAdClosedHandler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdClosed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdLoadFailed' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorError']]"
		[Register ("onInterstitialAdLoadFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", "GetOnInterstitialAdLoadFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdLoadFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError loadFailReason);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdOpened' and count(parameter)=0]"
		[Register ("onInterstitialAdOpened", "()V", "GetOnInterstitialAdOpenedHandler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdOpened ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdReady' and count(parameter)=0]"
		[Register ("onInterstitialAdReady", "()V", "GetOnInterstitialAdReadyHandler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdReady ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdShowFailed' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorError']]"
		[Register ("onInterstitialAdShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", "GetOnInterstitialAdShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError adShowFailReason);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='InterstitialListener']/method[@name='onInterstitialAdShowSucceeded' and count(parameter)=0]"
		[Register ("onInterstitialAdShowSucceeded", "()V", "GetOnInterstitialAdShowSucceededHandler:BraneVel.MediationSDK.SDK.IInterstitialListenerInvoker, LorvoDor.Android")]
		void OnInterstitialAdShowSucceeded ();

	}
}
