/*
 * Shows the splash layout and, on API 21 and later, sets the recent-apps label, icon and colour.
 * It then opens MainActivity two seconds after every resume. NoHistory keeps the splash out of the
 * back stack, so pressing Back from MainActivity does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Graphics;
using System.Threading.Tasks;

namespace WelneRel.Forms.Droid
{
    [Activity(Theme="@style/Theme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.SplashScreenView);

            // Set the thumbnail image and color for overview screen
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                var icon = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ic_launcher);
                var description = new ActivityManager.TaskDescription("NBA Life", icon, Color.ParseColor("#265AFC"));
                SetTaskDescription(description);
            }
        }

        protected override async void OnResume()
        {
            base.OnResume();
            await Task.Delay(2000);
            StartActivity(typeof(MainActivity));
        }
    }
}
