using Android.App;
using Android.Content;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Google Play in-app billing. The Play billing service is not part of this build's Android
    /// host, so no billing connection is made: nothing counts as bought and no receipt is made.
    /// </summary>
    public class AndroidPurchaseService : PurchaseService
    {
        /// <summary>
        /// The request code of the Play purchase screen.
        /// </summary>
        private const int PurchaseRequestCode = 1001;

        /// <summary>
        /// The three pieces of the Play licence key, kept as given.
        /// </summary>
        public string PublicKey1 { get; set; }
        public string PublicKey2 { get; set; }
        public string PublicKey3 { get; set; }

        /// <summary>
        /// Takes only the purchase screen's result. Without a billing connection that result holds
        /// no purchase, so the purchase ends as cancelled.
        /// </summary>
        public bool HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            return requestCode == PurchaseRequestCode;
        }

        /// <summary>
        /// No billing connection is ever bound, so there is nothing to unbind.
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
