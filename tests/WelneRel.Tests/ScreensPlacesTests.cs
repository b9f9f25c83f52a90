/*
 * Each test drives one map place or popup, from a player who has finished setup, and checks the
 * outcome on screen and in game values read by path. XP is set on the server before FinishPlayer,
 * and this decides which places are at the right level. Passing an unlock path to FinishPlayer
 * opens that place directly. Without it, the unlock popup appears first. Timers are advanced with
 * Game.Update on a later game time, and RunUntil waits for the screen to catch up after every tap
 * and clock jump.
 */
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The places: workout, practice, health, house and PR, and the map's popups, each
	/// opened from its place on the map and driven by its main button.
	/// </summary>
	public class ScreensPlacesTests
	{
		[Fact]
		public void WorkoutStartedFromTheTrainerRunsInTheWorkoutQueue()
		{
			using var host = new FormsHost();
			// The server call and FinishPlayer need the draft day page to be up first.
			host.RunUntil(() => host.Page is DraftDayPage);
			host.RunOnServer("MELTANIALife.Player.Properties.XP.Set", ("_Value", 40));
			// With the workout's unlock given here, tapping Workout opens its fragment and not the
			// unlock popup seen in the next test.
			host.FinishPlayer("Places", "NBALife.Player.System.Workout.Unlock");
			host.RunUntil(() => host.Fragment is PlacesFragment);
			host.Tap("Workout");
			host.RunUntil(() => host.Fragment is WorkoutFragment);
			Assert.Contains("NO EXERCISES", host.Describe());

			// The workout's business-team member is the personal trainer, who lists the exercises.
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("VIEW EXERCISES"));
			host.Tap("VIEW EXERCISES");
			host.RunUntil(() => host.Fragment is ExerciseListFragment && host.Describe().Contains("PUSH-UPS"));
			Assert.DoesNotContain("BOX JUMPS", host.Describe());
			host.Tap("START");
			host.RunUntil(() => "Running".Equals(host.Value("NBALife.Player.System.Workout.Slots.Slot1.Status")));
			// The slot status comes from the model and IsRunning from the queue. Both are checked,
			// so the slot and its timer are known to agree.
			Assert.True(host.Invoke(() => host.Game.Resolver.Lookup<QueueViewModel>("MELTANIALife.Player.Queues.WorkoutQueue").IsRunning));

			host.Tap("Back");
			// The workout screen shows the SpeedUp button only while an exercise runs, so this
			// wait also proves that the workout is still running after Back.
			host.RunUntil(() => host.Fragment is WorkoutFragment && host.Describe().Contains("[SpeedUp]"));
			host.Tap("SpeedUp");
			host.RunUntil(() => host.Popup is SpeedUpPopup);
		}

		[Fact]
		public void XPRaisesTheLevelAndTheUnlockPopupOpensTheWorkout()
		{
			using var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			// Two drills' XP: level 2, where the Monument lists the workout.
			host.RunOnServer("MELTANIALife.Player.Properties.XP.Set", ("_Value", 40));
			// No unlock path is given, so the first tap on Workout opens the unlock popup and not
			// the workout.
			host.FinishPlayer("Places");
			host.RunUntil(() => host.Fragment is PlacesFragment);
			Assert.Equal(2, host.Value("Player.Properties.Level").ToInt());
			host.Tap("Workout");
			host.RunUntil(() => host.Popup is PlacesUnlockPopupView);
			var screen = host.Describe();
			// The popup lists other places with their levels. Both texts are checked on one saved
			// screen description.
			Assert.Contains("UNLOCKS AT LEVEL 3", screen);
			Assert.Contains("UNLOCKS AT LEVEL 5", screen);
			host.Tap("UNLOCK");
			// The popup must close before the second tap, or the tap would land on the popup
			// instead of the map.
			host.RunUntil(() => host.Popup == null);
			host.Tap("Workout");
			host.RunUntil(() => host.Fragment is WorkoutFragment);
		}

		[Fact]
		public void DrillStartedFromItsCardBecomesTheCurrentPractice()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Practice");
			host.RunUntil(() => host.Fragment is PracticeSystemFragment && host.Describe().Contains("LAYUPS"));
			host.Tap("LAYUPS");
			host.RunUntil(() => host.Fragment is DrillFragment);
			host.Tap("START PRACTICE");
			host.RunUntil(() => host.Fragment is PracticeSystemFragment);
			// Starting a drill sets it as the current practice and starts the practice queue.
			Assert.Equal("Layups", host.Value("DalvaVan.Player.System.Practice.CurrentPracticeId"));
			Assert.True(host.Invoke(() => host.Game.Resolver.Lookup<QueueViewModel>("Player.Queues.PracticeQueue").IsRunning));
		}

		[Fact]
		public void SpeedUpUsedFromTheRunningPracticeTakesItsTimeOff()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Practice");
			host.RunUntil(() => host.Fragment is PracticeSystemFragment && host.Describe().Contains("FREE THROWS"));
			host.Tap("FREE THROWS");
			host.RunUntil(() => host.Fragment is DrillFragment);
			host.Tap("START PRACTICE");
			host.RunUntil(() => host.Fragment is PracticeSystemFragment);
			host.Tap("SpeedUp");
			host.RunUntil(() => host.Popup is SpeedUpPopup && host.Describe().Contains("USE"));
			// The owned item takes 5 of the 20 minutes off; then another, bought for juice, 5 more.
			host.Tap("USE");
			// A 20-minute drill minus 5 minutes counts down from 15:00, so the timer reads 14:5x.
			host.RunUntil(() => host.Describe().Contains("label: 14:5"));
			Assert.Equal(0, host.Value("GameItems.SpeedUps.SpeedUp5Min").ToInt());
			// "2" buys a second speed-up for juice, since none are owned now. It takes the timer
			// to 9:5x.
			host.Tap("2");
			host.RunUntil(() => host.Describe().Contains("label: 9:5"));
			Assert.Equal(8, host.Value("Player.Resources.Juice").ToInt());
		}

		[Fact]
		public void InstantHealFillsPhysicalHealthForJuice()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Health");
			host.RunUntil(() => host.Fragment is HealthFragment);
			// Physical health starts at half, 50 of 100.
			Assert.Contains("50/100", host.Describe());
			host.Tap("HEAL PHYSICAL");
			host.RunUntil(() => host.Describe().Contains("100/100"));
			Assert.Equal(7, host.Value("Player.Resources.Juice").ToInt());
		}

		[Fact]
		public void HouseShowsItsBuiltRoomsAndARoomOpensItsDetail()
		{
			using var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			host.RunOnServer("MELTANIALife.Player.Properties.XP.Set", ("_Value", 120));
			// 120 XP with the House unlock gives a house in which the Kitchen is built and the Gym
			// is not.
			host.FinishPlayer("Places", "NBALife.Player.System.House.Unlock");
			host.RunUntil(() => host.Fragment is PlacesFragment);
			host.Tap("House");
			host.RunUntil(() => host.Fragment is HouseFragment);
			var screen = host.Describe();
			Assert.Contains("Kitchen", screen);
			Assert.DoesNotContain("Gym", screen);
			host.Tap("Kitchen");
			host.RunUntil(() => host.Popup is UpgradeRoomDetailView);
			Assert.Contains("KITCHEN", host.Describe());
		}

		/// <summary>A level 5 player who unlocked PR, on the PR screen.</summary>
		static FormsHost OpenPublicRelations()
		{
			var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			// 400 XP puts the player at level 5, where PR can be unlocked.
			host.RunOnServer("MELTANIALife.Player.Properties.XP.Set", ("_Value", 400));
			host.FinishPlayer("Places", "NBALife.Player.System.PR.Unlock");
			host.RunUntil(() => host.Fragment is PlacesFragment);
			host.Tap("PR");
			host.RunUntil(() => host.Fragment is PublicRelationsFragment && host.Describe().Contains("REQUEST NOW"));
			return host;
		}

		[Fact]
		public void PublicRelationsSchedulesEventsThatRunInTurnAndEndInCollect()
		{
			using var host = OpenPublicRelations();
			var screen = host.Describe();
			Assert.Contains("label: 10/10", screen);
			Assert.Contains("label: 100", screen);
			// An instant event, then a scheduled one, which is listed; the same event again is refused.
			foreach (var start in new[] { "INSTANT", "SCHEDULE", "SCHEDULE" })
			{
				host.Tap("SCHEDULE AN EVENT");
				host.RunUntil(() => host.Fragment is PublicRelationsDealsFragment && host.Describe().Contains("RADIO INTERVIEW"));
				host.Tap(start);
				// The wait accepts either screen because the third start is refused with an
				// OkayPopUp and does not return to PR.
				host.RunUntil(() => host.Fragment is PublicRelationsFragment || host.Popup is OkayPopUp);
			}
			// The loop left Casual at 150, up from 100, and FanEnergy at 8, down from 10. The
			// refused start changed neither, and only the scheduled event is listed.
			Assert.Equal(150, host.Value("Player.System.PR.Casual").ToInt());
			Assert.Equal(8, host.Value("MELTANIALife.Player.Resources.FanEnergy").ToInt());
			Assert.Single(host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>("Player.System.PR.Event.Events").Elements));
			Assert.Contains("An event is already scheduled.", host.Describe());
			// The refusal opens as a popup over the main page, which stays where it was.
			Assert.IsType<MainPage>(host.Page);

			// PR opened again lists the running event; its speed-up takes 5 minutes off the event.
			host.Tap("OKAY");
			host.RunUntil(() => host.Popup == null);
			host.Tap("Places");
			host.RunUntil(() => host.Fragment is PlacesFragment);
			host.Tap("PR");
			host.RunUntil(() => host.Fragment is PublicRelationsFragment && host.Describe().Contains("RADIO INTERVIEW"));
			host.Tap("SpeedUps");
			host.RunUntil(() => host.Popup is SpeedUpPopup && host.Describe().Contains("PR EVENT"));
			host.Tap("USE");
			// A 5-minute speed-up on an event that had under 10 minutes left leaves between 4 and
			// 5 minutes, as the queue check below confirms.
			host.RunUntil(() => host.Value("GameItems.SpeedUps.SpeedUp5Min").ToInt() == 0 && host.Describe().Contains("label: 4:"));
			Assert.InRange(host.Invoke(() => host.Game.Resolver.Lookup<QueueViewModel>("Player.Queues.PREventQueue").TimeRemaining.TotalMinutes), 4, 5);

			// Another event waits its turn; at the first one's end it runs, and the first is collected for its fans.
			host.Tap("CloseIcon");
			host.RunUntil(() => host.Popup == null);
			host.Tap("SCHEDULE AN EVENT");
			host.RunUntil(() => host.Fragment is PublicRelationsDealsFragment && host.Describe().Contains("AUTOGRAPH SIGNING"));
			// "#2" is the second SCHEDULE button, the autograph signing. It waits as long as the
			// radio interview still runs.
			host.Tap("SCHEDULE #2");
			host.RunUntil(() => host.Fragment is PublicRelationsFragment && host.Describe().Contains("label: Waiting"));
			// Five minutes is more than the 4 to 5 left on the first event. It ends, the waiting
			// one starts, and COLLECT appears.
			host.Invoke(() => host.Game.Update(host.Game.Time.AddMinutes(5)));
			host.RunUntil(() => host.Describe().Contains("COLLECT") && !host.Describe().Contains("label: Waiting"));
			host.Tap("COLLECT");
			// Collecting the first event adds 50 more to Casual, from 150 to 200.
			host.RunUntil(() => host.Value("Player.System.PR.Casual").ToInt() == 200);
			Assert.Equal("Running", host.Value("Player.System.PR.Event.Events.AutographSigning.Status"));
			Assert.Single(host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>("Player.System.PR.Event.Events").Elements));
		}

		[Fact]
		public void PublicRelationsSponsorshipIsRequestedAcceptedPaysItsCheckAndIsClosedWhenItExpires()
		{
			using var host = OpenPublicRelations();
			// Moves the game clock ahead, so a test can step through timers minute by minute.
			void Later(int minutes) => host.Invoke(() => host.Game.Update(host.Game.Time.AddMinutes(minutes)));

			// REQUEST NOW spends the offer's juice; the offer names its check and term until it expires.
			host.Tap("Instant");
			host.RunUntil(() => host.Describe().Contains("ACCEPT"));
			var screen = host.Describe();
			Assert.Contains("label: LOCAL GYM DEAL", screen);
			Assert.Contains("label: Check amount: $500", screen);
			Assert.Contains("label: Contract term: 10:00", screen);
			Assert.Contains("label: OFFER EXPIRES IN ", screen);
			// The request has spent juice, which now reads 8.
			Assert.Equal(8, host.Value("Player.Resources.Juice").ToInt());
			host.Tap("RequirementsDETAILS");
			host.RunUntil(() => host.Describe().Contains("Your local gym sponsors you while the deal lasts."));

			// The accepted deal's check is paid after its processing time; at the term's end it expires.
			host.Tap("ACCEPT");
			host.RunUntil(() => host.Describe().Contains("CONTRACT EXPIRES IN 9:"));
			Later(5);
			// The check is paid 5 minutes after the deal is accepted. The $500 check brings the
			// account to 1000.
			host.RunUntil(() => host.Value("Player.Resources.CheckingAccount").ToInt() == 1000);
			Later(5);
			// Five more minutes makes 10 in total, the contract term of 10:00, so the deal shows
			// as expired.
			host.RunUntil(() => host.Describe().Contains("label: CONTRACT EXPIRED"));
			host.Tap("CloseIcon");
			host.RunUntil(() => host.Describe().Contains("label: NO OFFERS"));

			// The next offer comes by its timer and goes when not accepted in time.
			Later(10);
			host.RunUntil(() => host.Describe().Contains("ACCEPT"));
			Later(5);
			host.RunUntil(() => host.Describe().Contains("label: NO OFFERS"));
			// The next-offer queue runs again after the missed offer, so another offer will
			// follow.
			Assert.True(host.Invoke(() => host.Game.Resolver.Lookup<QueueViewModel>("Player.Queues.PRSponsorshipNextQueue").IsRunning));
		}

		[Fact]
		public void DailyGiftIsCollectedOnceFromItsPopup()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Daily");
			host.RunUntil(() => host.Popup is DailyGiftView);
			Assert.Contains("100 Cash", host.Describe());
			host.Tap("COLLECT");
			host.RunUntil(() => host.Popup == null);
			// The gift's 100 cash takes the balance from 500 to 600.
			Assert.Equal(600, host.Value("Player.Resources.CheckingAccount").ToInt());

			host.Tap("Streak");
			host.RunUntil(() => host.Popup is LoginStreakView);
			host.Tap("COLLECT");
			host.RunUntil(() => host.Value("NBALife.Player.System.LoginStreak.Ready").ToInt() == 0);
			// The streak reward adds 50, to 650, and clears its Ready flag.
			Assert.Equal(650, host.Value("Player.Resources.CheckingAccount").ToInt());
			// Nothing waits after CLOSE; the Monument tap relies on the streak popup being gone,
			// and the wait that follows holds only once FutureLevelsView is shown.
			host.Tap("CLOSE");

			host.Tap("Monument");
			host.RunUntil(() => host.Popup is FutureLevelsView && host.Describe().Contains("LEVEL 3"));
		}
	}
}
