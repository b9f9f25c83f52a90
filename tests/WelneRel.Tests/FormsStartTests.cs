using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The Forms start: the app started through the Android stand-in host against the game
	/// server stand-in, and driven by taps.
	/// </summary>
	public class FormsStartTests
	{
		[Fact]
		public void NewPlayerGoesFromLoginThroughDraftDayAndTheCreationSteps()
		{
			using var host = new FormsHost();
			// The production build logs in by itself; a new install gets a new account.
			host.RunUntil(() => host.Page is DraftDayPage);
			for (var clip = 1; clip <= 3; clip++)
			{
				// Touching a clip shows its dialog (its renderer does that on a device); two taps on
				// the dialog lead on to the next clip, and after the third to player creation.
				host.Tap("_videoView");
				host.Tap("BoxView");
				host.Tap("BoxView");
			}

			host.RunUntil(() => host.Fragment is SelectAvatarFragment);
			host.Tap("Avatar #3");
			host.Tap("Next");
			host.RunUntil(() => host.Fragment is SelectPositionFragment);
			host.Tap("Center");
			host.Tap("Next");
			host.RunUntil(() => host.Fragment is SelectNameFragment);
			host.TypeText("Name your player", "Bob");
			host.RunUntil(() => host.Describe().Contains("Nice name!"));
			host.Tap("Next");
			host.RunUntil(() => host.Describe().Contains("button: 23"));
			host.Tap("23");
			host.Tap("Next");

			host.RunUntil(() => host.Fragment is PlayerPreviewFragment && host.Describe().Contains("#23 | CENTER"));
			Assert.Contains("label: Bob", host.Describe());
			host.Tap("Done");
			host.RunUntil(() => host.Fragment is EndOfCreationTutorialFragment);
			Assert.Contains("Your first box is here.", host.Describe());

			// The server kept the player, so the next start resumes at the box.
			host.Restart();
			host.RunUntil(() => host.Fragment is EndOfCreationTutorialFragment);
			Assert.Equal("Avatar3", host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>("Player.Properties.Avatar").Value));
		}

		[Fact]
		public void SavedPlayerReachesMainPageWithThePlacesMapAndItsValues()
		{
			using var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			// The player has played on since, on another device.
			host.RunOnServer("MELTANIALife.Player.Navigation.LoadScreen.Set", ("_Value", "Places"));
			host.RunOnServer("MELTANIALife.Player.Properties.Fame.Set", ("_Value", 120));
			host.RunOnServer("MELTANIALife.Player.Properties.Level.Set", ("_Value", 3));
			host.RunOnServer("MELTANIALife.Player.Properties.XP.Set", ("_Value", 40));

			host.Restart();
			host.RunUntil(() => host.Page is MainPage && host.Fragment is PlacesFragment);
			var screen = host.Describe();
			Assert.Contains("button: FAME 120", screen);
			Assert.Contains("label: 3", screen);
			Assert.Equal(40, host.Invoke(() => Assert.Single(host.Find<AnimatedProgressBar>()).Value));
			Assert.Contains("button: Stadium", screen);

			// The map's tutorial says its text once; a tap on it moves it on, here and on the server.
			Assert.Contains("This is your city.", screen);
			host.Tap("BoxView");
			host.RunUntil(() => !host.Describe().Contains("This is your city."));
			host.Restart();
			host.RunUntil(() => host.Fragment is PlacesFragment);
			Assert.DoesNotContain("This is your city.", host.Describe());
		}

		[Fact]
		public void ActionTheServerRefusesShowsItsReasonInAPopup()
		{
			using var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			// The player is made on another device, so this one resumes at the preview.
			host.RunOnServer("MELTANIALife.Game.Systems.PlayerCreation.CreatePlayer",
				("_PlayerAvatar", "Avatar2"), ("_PlayerPosition", "PointGuard"), ("_PlayerName", "Ann"), ("_PlayerNumber", 7));
			host.Restart();
			host.RunUntil(() => host.Fragment is PlayerPreviewFragment && host.Describe().Contains("#7 | POINT GUARD"));

			// There it is finished as well before DONE is tapped here.
			host.RunOnServer("MELTANIALife.Game.Systems.PlayerCreation.Finish");
			host.Tap("Done");
			host.RunUntil(() => host.Popup is OkayPopUp);
			Assert.Contains("Your player was already finished on another device.", host.Describe());
			host.Tap("Okay");
			host.RunUntil(() => host.Popup == null);
		}

		[Fact]
		public void LogoutPopupTakesASavedPlayerBackIn()
		{
			// Raised over a phone app, a modal page: the new main page leaves no modal behind.
			using var host = FormsHost.OnPlaces();
			var page = host.Page;
			host.Tap("Phone");
			host.RunUntil(() => host.Popup is PhoneView);
			host.Tap("Mailer");
			host.RunUntil(() => host.Fragment is MailerFragment);
			// A failed request without a reason for the player, as the server client publishes it.
			host.Invoke(() => host.Game.Messenger.Publish(new ErrorMessage { Reason = new Reason("The connection was lost.") }));
			host.RunUntil(() => host.Popup is LogoutPopUp);
			host.Tap("Okay");
			host.RunUntil(() => host.Page is MainPage && host.Page != page && host.Fragment is PlacesFragment);
			Assert.Empty(host.Invoke(() => Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack));
			Assert.Null(host.Popup);
		}
	}
}
