using System;
using Android.Runtime;

namespace BraneVel.MediationSDK.SDK
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']"
	[Register ("com/lorvodor/mediationsdk/sdk/OfferwallListener", "", "BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker")]
	public interface IOfferwallListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onGetOfferwallCreditsFailed' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorError']]"
		[Register ("onGetOfferwallCreditsFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", "GetOnGetOfferwallCreditsFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		void OnGetOfferwallCreditsFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onOfferwallAdCredited' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("onOfferwallAdCredited", "(IIZ)Z", "GetOnOfferwallAdCredited_IIZHandler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		bool OnOfferwallAdCredited (int p0, int p1, bool p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onOfferwallAvailable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("onOfferwallAvailable", "(Z)V", "GetOnOfferwallAvailable_ZHandler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		void OnOfferwallAvailable (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onOfferwallClosed' and count(parameter)=0]"
		[Register ("onOfferwallClosed", "()V", "GetOnOfferwallClosedHandler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		void OnOfferwallClosed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onOfferwallOpened' and count(parameter)=0]"
		[Register ("onOfferwallOpened", "()V", "GetOnOfferwallOpenedHandler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		void OnOfferwallOpened ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorvodor.mediationsdk.sdk']/interface[@name='OfferwallListener']/method[@name='onOfferwallShowFailed' and count(parameter)=1 and parameter[1][@type='com.lorvodor.mediationsdk.logger.LorvoDorError']]"
		[Register ("onOfferwallShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", "GetOnOfferwallShowFailed_Lcom_lorvodor_mediationsdk_logger_LorvoDorError_Handler:BraneVel.MediationSDK.SDK.IOfferwallListenerInvoker, LorvoDor.Android")]
		void OnOfferwallShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0);

	}
}
