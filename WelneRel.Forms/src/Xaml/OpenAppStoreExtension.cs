/*
 * Command that opens the app's store listing: the App Store URL on iOS, the Play Store URL on
 * Android, and nothing elsewhere, where OnPlatform yields null. It completes at once.
 */
using System.Threading.Tasks;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml {

	public class OpenAppStoreExtension : AsyncCommand{
		public const string iOSUrl = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
		public const string AndroidUrl = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";

		protected override Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent) {
			string url = Device.OnPlatform(iOSUrl, AndroidUrl, null);
			if (!string.IsNullOrEmpty(url)) {
				Device.OpenUri(new System.Uri(url));
			}
			return Task.FromResult(true);
		}
	}
}
