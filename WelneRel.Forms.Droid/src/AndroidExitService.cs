using Android.App;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Quits by finishing the main activity; the splash keeps no history, so the app closes.
    /// </summary>
    public class AndroidExitService : IExitService
    {
        private readonly Activity _activity;

        public AndroidExitService(Activity activity)
        {
            _activity = activity;
        }

        public void Exit()
        {
            _activity.Finish();
        }
    }
}
