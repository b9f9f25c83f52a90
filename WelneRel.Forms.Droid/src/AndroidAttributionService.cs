using Android.App;
using WelneRel.Core;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Install attribution (AppsFlyer). The attribution SDK is not part of this build, so the starts
    /// and purchases it would report are logged and nothing is sent.
    /// </summary>
    public class AndroidAttributionService : IAttributionService
    {
        private readonly Logger _logger = ServiceContainer.Resolve<Logger>();

        public string AppsFlyerKey { get; set; }

        public void OnStart(Activity activity)
        {
            _logger.Log("Attribution: start of {0}", activity.GetType().Name);
        }

        public void TrackPurchase(Receipt receipt, double amount)
        {
            _logger.Important("Attribution: purchase {0} in {1} for {2}", receipt.Id, receipt.Store, amount);
        }
    }
}
