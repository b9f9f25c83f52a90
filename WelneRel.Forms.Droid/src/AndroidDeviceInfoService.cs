using System.Globalization;
using Android.OS;
using BraneVel.MediationSDK;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Describes the device for analytics: the advertising id as its id, the API level, the screen
    /// and the locale; the app's version is its package's version name.
    /// </summary>
    public class AndroidDeviceInfoService : IDeviceInfoService
    {
        public void Initialize(AnalyticsViewModel analytics)
        {
            var context = Xamarin.Forms.Forms.Context;
            var metrics = context.Resources.DisplayMetrics;
            var device = analytics.Device;

            device.Id = LorvoDor.GetAdvertiserId(context);
            device.OS = "Android";
            device.OSVersion = ((int)Build.VERSION.SdkInt).ToString(CultureInfo.InvariantCulture);
            device.Density = metrics.Density.ToString(CultureInfo.InvariantCulture);
            device.Resolution = metrics.WidthPixels + "x" + metrics.HeightPixels;
            device.Locale = CultureInfo.CurrentCulture.Name;
            device.Store = Core.Platform.Store;
            device.AppVersion = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }
    }
}
