// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: the activity that hosts a Forms application.
using Android.Support.V7.App;
using XApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>Hosts a Forms application and passes the activity lifecycle to it: start on the first start, sleep on stop, resume on the next start.</summary>
	public class FormsAppCompatActivity : AppCompatActivity
	{
		XApplication _application;
		bool _started, _stopped;

		protected FormsAppCompatActivity () { }

		protected void LoadApplication (XApplication application)
		{
			_application = application ?? throw new System.ArgumentNullException (nameof (application));
			XApplication.SetCurrentApplication (application);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			if (_application == null)
				return;
			if (!_started) {
				_started = true;
				_application.SendStart ();
			} else if (_stopped) {
				_stopped = false;
				_application.SendResume ();
			}
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			if (_application == null)
				return;
			_stopped = true;
			_application.SendSleep ();
		}
	}
}
