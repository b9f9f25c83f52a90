/*
 * Drives the arena screens from a finished player on the Places map by tapping shown text, x:Names
 * or images. Each test waits with RunUntil until the expected page, fragment or popup is shown,
 * then checks both what Describe prints and the game values read by path.
 */
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The arena: the locker room reached from the Places map, its schedule and training
	/// camp tabs, the game on the game page, and the player card behind the avatar.
	/// </summary>
	public class ScreensArenaTests
	{
		[Fact]
		public void StadiumShowsTheScheduleAndItsNextGamePlaysOnTheGamePage()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Stadium");
			// The wait needs both the fragment and the schedule heading before the screen is read.
			host.RunUntil(() => host.Fragment is LockerRoomFragment && host.Describe().Contains("SEASON 1 SCHEDULE"));
			var screen = host.Describe();
			Assert.Contains("RECORD 0-0", screen);
			Assert.Contains("label: DRAGONS vs COMETS", screen);
			Assert.Contains("label: W 102-98", screen);

			host.Tap("PLAY");
			// PLAY raises a health warning first, and only CONTINUE opens the game page.
			host.RunUntil(() => host.Popup is HealthWarningPopupView);
			host.Tap("CONTINUE");
			host.RunUntil(() => host.Page is GamePage && host.Fragment is GameView);
			// LoadScreen reads "Game" while the game page is open and "Main" once it has closed.
			Assert.Equal("Game", host.Value("Player.Navigation.LoadScreen"));
			Assert.Contains("TONIGHT'S MATCHUP", host.Describe());

			host.Tap("PLAY");
			// The game's outcome isn't fixed, so either a results view or the loss view is
			// accepted.
			host.RunUntil(() => host.Fragment is GameResultsView || host.Fragment is YouLostView);
			var won = host.Value("Player.System.LockerRoom.PvP.PvPGame.Won").ToInt();
			// The Won flag must agree with the view shown: 1 goes with GameResultsView.
			Assert.Equal(won == 1, host.Fragment is GameResultsView);
			// Exactly one game is counted, as either a win or a loss.
			Assert.Equal(1, host.Value("Player.Properties.PvEStats.TotalWins").ToInt() + host.Value("Player.Properties.PvEStats.TotalLosses").ToInt());
			// The played game moves the schedule on to the next one.
			Assert.Equal(1, host.Value("Player.System.LockerRoom.PvE.Schedule.2.Status").ToInt());
			Assert.Equal(3, host.Value("Player.System.LockerRoom.PvE.NextGame").ToInt());
			// After a loss, OKAY first leads from YouLostView to the results, so the OKAY below
			// leaves the results in both cases.
			if (won == 0)
			{
				host.Tap("OKAY");
				host.RunUntil(() => host.Fragment is GameResultsView);
			}

			// Leaving the results ends the game: the page closes onto the locker room.
			host.Tap("OKAY");
			host.RunUntil(() => host.Page is MainPage && host.Fragment is LockerRoomFragment);
			Assert.Equal("Main", host.Value("Player.Navigation.LoadScreen"));
		}

		[Fact]
		public void ScoutOpensTheReportOnTheNextOpponent()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Stadium");
			host.RunUntil(() => host.Describe().Contains("SCOUT"));
			host.Tap("SCOUT");
			host.RunUntil(() => host.Popup is ScoutReportView);
			// The scout's team is checked in the state here and as the label text below.
			Assert.Equal("Titans", host.Value("UI.Systems.LockerRoom.Scout.Team"));
			var screen = host.Describe();
			Assert.Contains("label: TITANS", screen);
			Assert.Contains("label: PRESSURE", screen);
			// CloseIcon is matched by its image name.
			host.Tap("CloseIcon");
			host.RunUntil(() => host.Popup == null);
		}

		[Fact]
		public void TrainingCampSessionOpensOnTheGamePageWithItsLesson()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Stadium");
			host.RunUntil(() => host.Fragment is LockerRoomFragment);
			host.Tap("TRAINING CAMP");
			host.RunUntil(() => host.Describe().Contains("SESSION 2"));
			Assert.Contains("SESSION 1 COMPLETE", host.Describe());

			host.Tap("PLAY");
			host.RunUntil(() => host.Page is GamePage && host.Fragment is TrainingCampStartView);
			// The current session value 2 matches the "SESSION 2" shown on the tab.
			Assert.Equal(2, host.Value("UI.Systems.LockerRoom.Game.Current.TrainingCamp").ToInt());
			host.Tap("LET'S GO");
			host.RunUntil(() => host.Fragment is GameView && host.Popup is TrainingCampSkillPopup);
			host.Tap("GOT IT");
			host.RunUntil(() => host.Popup == null);
			// The Seen flag is set only after GOT IT has dismissed the skill popup.
			Assert.Equal(1, host.Value("DalvaVan.UI.Systems.LockerRoom.TrainingCamp.Session2.Seen").ToInt());
		}

		[Fact]
		public void AvatarOpensThePlayerCard()
		{
			using var host = FormsHost.OnPlaces();
			// The avatar button is found by its image, the Avatar2 that FinishPlayer gave the
			// player. The card's Ann and #7 POINT GUARD come from the same creation parameters.
			host.Tap("Avatar2");
			host.RunUntil(() => host.Popup is PlayerView);
			var screen = host.Describe();
			Assert.Contains("label: Ann", screen);
			Assert.Contains("#7 | POINT GUARD", screen);
			host.Tap("CloseIcon");
			host.RunUntil(() => host.Popup == null);
		}
	}
}
