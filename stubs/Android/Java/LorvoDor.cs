// Stand-in for the Java side of the LorvoDor ad-mediation SDK (com.lorvodor.mediationsdk.LorvoDor), written for this project:
// an ad network with nothing to show. Nothing is ever available (isRewardedVideoAvailable, isInterstitialReady, isOfferwallAvailable
// keep JNIEnv's default false); once initialised it tells the listeners so, and a rewarded video shown fails.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace JavaSide
{
	internal static class LorvoDor
	{
		static bool _initialized;
		static IntPtr _rewardedVideoListener;
		static IntPtr _offerwallListener;

		internal static readonly Dictionary<string, JavaMethod> Methods = new Dictionary<string, JavaMethod> {
			{ "init(Landroid/app/Activity;Ljava/lang/String;)V", Init },
			{ "init(Landroid/app/Activity;Ljava/lang/String;[Lcom/lorvodor/mediationsdk/LorvoDor$AD_UNIT;)V", Init },
			{ "setRewardedVideoListener(Lcom/lorvodor/mediationsdk/sdk/RewardedVideoListener;)V", (self, args) => Listen (ref _rewardedVideoListener, args [0], RewardedVideoAvailability) },
			{ "removeRewardedVideoListener()V", (self, args) => JavaClasses.Keep (ref _rewardedVideoListener, IntPtr.Zero) },
			{ "setOfferwallListener(Lcom/lorvodor/mediationsdk/sdk/OfferwallListener;)V", (self, args) => Listen (ref _offerwallListener, args [0], OfferwallAvailability) },
			{ "removeOfferwallListener()V", (self, args) => JavaClasses.Keep (ref _offerwallListener, IntPtr.Zero) },
			{ "showRewardedVideo()V", ShowRewardedVideo },
			{ "showRewardedVideo(Ljava/lang/String;)V", ShowRewardedVideo },
		};

		const string RewardedVideoAvailability = "onRewardedVideoAvailabilityChanged";
		const string OfferwallAvailability = "onOfferwallAvailable";

		/// <summary>After init, each listener hears that its ads are not available: at init, or when it is set later.</summary>
		static JValue Init (IntPtr self, JValue[] args)
		{
			_initialized = true;
			JavaClasses.CallBack (_rewardedVideoListener, RewardedVideoAvailability, "(Z)V", false);
			JavaClasses.CallBack (_offerwallListener, OfferwallAvailability, "(Z)V", false);
			return default (JValue);
		}

		static JValue Listen (ref IntPtr slot, JValue listener, string availability)
		{
			JavaClasses.Keep (ref slot, new IntPtr (listener.Value));
			if (_initialized)
				JavaClasses.CallBack (slot, availability, "(Z)V", false);
			return default (JValue);
		}

		static JValue ShowRewardedVideo (IntPtr self, JValue[] args)
		{
			var error = JNIEnv.NewValue ("com/lorvodor/mediationsdk/logger/LorvoDorError", null);
			JavaClasses.CallBack (_rewardedVideoListener, "onRewardedVideoAdShowFailed", "(Lcom/lorvodor/mediationsdk/logger/LorvoDorError;)V", error);
			JNIEnv.DeleteLocalRef (error);
			return default (JValue);
		}
	}
}
