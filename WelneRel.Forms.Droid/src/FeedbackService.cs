/*
 * Forwards feedback and usage tracking to HockeyApp. Feedback opens HockeyApp's feedback screen,
 * and when the game view-model's resolver finds the username element, it passes that element's
 * value on as the user name. TrackError and TrackEvent each send one event with a single property.
 * Errors go under the fixed name "Error" with the key "UserMessage", and other events use their
 * own name with the key "Info".
 */
using System.Collections.Generic;
using HockeyApp;
using HockeyApp.Android;
using Android.Graphics;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    public class FeedbackService : IFeedbackService
    {
        public void Feedback()
        {
            FeedbackManager.ShowFeedbackActivity(Xamarin.Forms.Forms.Context);
            var user = ServiceContainer.Resolve<GameViewModel>().Resolver.Lookup<ElementViewModel>("NBALife.Player.Properties.Username");
            if (user != null)
            {
                FeedbackManager.SetUserName(user.Value.ToString());
            }
        }

        public void TrackError(string errorReason)
        {
			string errorName = "Error";
			Dictionary<string, string> properties = new Dictionary<string, string>();
			properties.Add ("UserMessage", errorReason);
			MetricsManager.TrackEvent (errorName, properties);
        }

		public void TrackEvent(string eventName, string eventInfo)
		{
			string category = eventName;
			Dictionary<string, string> properties = new Dictionary<string, string> ();
			properties.Add ("Info", eventInfo);
			MetricsManager.TrackEvent (category, properties);
		}
    }
}
