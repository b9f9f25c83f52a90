using Android.App;
using BraneVel.MediationSDK;
using BraneVel.MediationSDK.Logger;
using BraneVel.MediationSDK.Model;
using BraneVel.MediationSDK.SDK;
using WelneRel.Core;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Rewarded video ads through the LorvoDor mediation. The Facebook placement is served by the
    /// mediation's Audience Network adapter, which is set up on the mediation side, not here.
    /// </summary>
    public class AndroidAdService : IAdService
    {
        public AndroidAdService(string appKey, string facebookPlacementId)
        {
            LorvoDor.SetRewardedVideoListener(new RewardedVideoListener());
            LorvoDor.Init((Activity)Xamarin.Forms.Forms.Context, appKey, LorvoDor.AD_UNIT.RewardedVideo);
        }

        /// <summary>
        /// Called as the main activity is destroyed, so the SDK holds no listener of a dead activity.
        /// </summary>
        public void OnDestroy()
        {
            LorvoDor.RemoveRewardedVideoListener();
        }

        /// <summary>
        /// Logs what the mediation reports about rewarded videos.
        /// </summary>
        class RewardedVideoListener : Java.Lang.Object, IRewardedVideoListener
        {
            private readonly Logger _logger = ServiceContainer.Resolve<Logger>();

            public void OnRewardedVideoAvailabilityChanged(bool available)
            {
                _logger.Log("Rewarded video available: {0}", available);
            }

            public void OnRewardedVideoAdOpened()
            {
                _logger.Log("Rewarded video opened");
            }

            public void OnRewardedVideoAdStarted()
            {
                _logger.Log("Rewarded video started");
            }

            public void OnRewardedVideoAdEnded()
            {
                _logger.Log("Rewarded video ended");
            }

            public void OnRewardedVideoAdClosed()
            {
                _logger.Log("Rewarded video closed");
            }

            public void OnRewardedVideoAdRewarded(Placement placement)
            {
                _logger.Important("Rewarded video rewarded {0} {1}", placement.RewardAmount, placement.RewardName);
            }

            public void OnRewardedVideoAdShowFailed(LorvoDorError error)
            {
                _logger.Important("Rewarded video failed: {0}", error);
            }
        }
    }
}
