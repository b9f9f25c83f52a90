/*
 * Each test drives one phone app through the same UI host that a player would use, and checks the
 * result two ways: in the text of the described screen, and in game values read by path. OpenApp
 * is the shared entry point. It gives a finished player, opens the named app from the phone popup,
 * and returns once the app's fragment is shown. Every step that changes the screen is followed by
 * RunUntil, which waits for the new page, fragment, popup or text before the next tap. Without
 * that wait, a tap could land on the screen it is leaving.
 */
using System.Linq;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The phone: each app opened from its button on the phone, showing its values, and
	/// its main button run with the effect read back.
	/// </summary>
	public class ScreensPhoneTests
	{
		static FormsHost OpenApp(string app)
		{
			// Starts from a finished player and waits for the phone popup, so the Tap below can
			// find the app's button by name.
			var host = FormsHost.FinishedPlayer("Phone", h => h.Popup is PhoneView);
			host.Tap(app);
			// Both conditions are needed: the page switch can come before the fragment is set, and
			// callers read Fragment straight away.
			host.RunUntil(() => host.Page is MainAppPage && host.Fragment != null);
			return host;
		}

		[Fact]
		public void AgendaTaskLeadsToItsPlaceAndHomeReturnsToThePhone()
		{
			using (var host = OpenApp("Agenda"))
			{
				Assert.IsType<AgendaFragment>(host.Fragment);
				Assert.Contains("fragment: AgendaFragment\n    label: Visit the gear store", host.Describe());
				// HIDE moves the recommended card on to the second task; each row shows its own task.
				host.Tap("HIDE");
				// The recommended card is read from the AgendaFragment's own label, so this wait
				// holds only once the card, and not just a row, names the workout.
				host.RunUntil(() => host.Describe().Contains("fragment: AgendaFragment\n    label: Train at the workout"));
				Assert.Contains("row: <EmptyCheck>\n      label: Visit the gear store", host.Describe());
				Assert.Contains("row: <EmptyCheck>\n      label: Train at the workout", host.Describe());
				// The workout is still locked for a new player.
				host.Tap("EmptyCheck #2");
				host.RunUntil(() => host.Popup is OkayPopUp);
				Assert.Contains("This is not unlocked yet.", host.Describe());
				host.Tap("OKAY");
				host.RunUntil(() => host.Popup == null);
				host.Tap("Home");
				// Home leaves the app for the main page and brings the phone popup back, which is
				// the state OpenApp started from.
				host.RunUntil(() => host.Page is MainPage && host.Popup is PhoneView);
			}

			using (var host = OpenApp("Agenda"))
			{
				// A plain "EmptyCheck" is the first row, the gear store task. Its place is the
				// main page showing GearView.
				host.Tap("EmptyCheck");
				host.RunUntil(() => host.Page is MainPage && host.Fragment is GearView);
			}
		}

		[Fact]
		public void DymeShowsTheBalanceAndACashItemAddsToIt()
		{
			using var host = OpenApp("Dyme");
			var screen = host.Describe();
			Assert.Contains("500", screen);
			Assert.Contains("Salary", screen);
			host.Tap("GET 5");
			// The balance goes from the 500 shown to 10500, so this cash item adds 10000.
			host.RunUntil(() => host.Value("Player.Resources.CheckingAccount").ToInt() == 10500);
			host.Tap("Back");
			host.RunUntil(() => host.Page is MainPage && host.Popup is PhoneView);
		}

		[Fact]
		public void ChatterMessageIsDeleted()
		{
			using var host = OpenApp("Chatter");
			Assert.Contains("Coach", host.Describe());
			host.Tap("Delete");
			host.RunUntil(() => !host.Describe().Contains("Welcome"));
			// A lookup by the message's full path returns null once the element is removed from
			// the model, not just hidden on screen.
			Assert.Null(host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Interfaces.CellPhone.Apps.Chatter.MessageList.Welcome")));
		}

		[Fact]
		public void ChatterNotificationAnsweredYes()
		{
			using var host = OpenApp("Chatter");
			// The coach's offer of a speed-up: Yes takes it and the answered message goes.
			host.Tap("YES");
			host.RunUntil(() => !host.Describe().Contains("Want a free speed-up?"));
			// The speed-up count reads 2 after Yes, which shows that the offer added an item and
			// did not only close the message.
			Assert.Equal(2, host.Value("GameItems.SpeedUps.SpeedUp5Min").ToInt());
		}

		[Fact]
		public void DealsHiresAStylistAndSignsATeam()
		{
			using var host = OpenApp("Deals");
			Assert.Contains("NO CURRENT CONTRACTS", host.Describe());
			host.Tap("EmptyEllipse");
			host.RunUntil(() => host.Fragment is BizTeamPositionFragment && host.Describe().Contains("Stella"));
			host.Tap("HIRE");
			host.RunUntil(() => host.Fragment is DealsFragment && host.Describe().Contains("Stella Streetwear EXPIRES IN 6d 23h"));
			Assert.Equal("Stella", host.Value("Player.BizTeam.Stylist.Current"));
			Assert.Equal(400, host.Value("Player.Resources.CheckingAccount").ToInt());
			// Her term runs on her position's queue: she is its current contact, no longer for hire.
			host.Tap("Stella");
			host.RunUntil(() => host.Fragment is BizTeamPositionFragment && host.Describe().Contains("EXPIRES IN 6d 23h"));
			Assert.DoesNotContain("For hire", host.Describe());
			host.Tap("SpeedUps");
			host.RunUntil(() => host.Fragment is DealsSpeedUpFragment && host.Describe().Contains("STYLIST CONTRACT"));
			host.Tap("USE");
			// Waits on the queue itself: less than 7 days minus 5 minutes remaining proves the
			// speed-up took its 5 minutes off the stylist contract queue.
			host.RunUntil(() => host.Invoke(() => host.Game.Resolver.Lookup<QueueViewModel>("Player.Queues.StylistContractQueue").TimeRemaining) < System.TimeSpan.FromDays(7) - System.TimeSpan.FromMinutes(5));
			host.Tap("Back");
			host.RunUntil(() => host.Fragment is BizTeamPositionFragment);
			host.Tap("Back");
			host.RunUntil(() => host.Fragment is DealsFragment);
			host.Tap("EmptyEllipse");
			host.RunUntil(() => host.Fragment is BizTeamPositionFragment && host.Describe().Contains("Penny"));
			// Penny's position page does not say "Current", so Stella's term is tied to her own
			// position and not shared.
			Assert.DoesNotContain("Current", host.Describe());
			host.Tap("Back");
			host.RunUntil(() => host.Fragment is DealsFragment);
			// Moving the game clock 7 days ahead runs past Stella's 7-day term, so the Deals list
			// shows the expired message.
			host.Invoke(() => host.Game.Update(host.Game.Time.AddDays(7)));
			host.RunUntil(() => host.Describe().Contains("Stella Streetwear CONTRACT EXPIRED: YOU CAN REPLACE THEM"));
			// Fired, she is listed for hire again on the page left open, and the row is empty.
			host.Tap("Stella");
			host.RunUntil(() => host.Fragment is BizTeamPositionFragment && host.Describe().Contains("FIRE"));
			host.Tap("FIRE");
			// FIRE asks for confirmation. Yes confirms it, and the wait is on the text "For hire"
			// returning.
			host.Tap("Yes");
			host.RunUntil(() => host.Describe().Contains("For hire"));
			Assert.DoesNotContain("Current", host.Describe());
			host.Tap("Back");
			host.RunUntil(() => host.Fragment is DealsFragment && host.Describe().Contains("EMPTY"));

			host.Tap("SIGN");
			host.RunUntil(() => host.Fragment is TeamsFragment && host.Describe().Contains("Titans"));
			host.Tap("Titans");
			host.RunUntil(() => host.Fragment is TeamFragment);
			host.Tap("VIEW CONTRACTS");
			host.RunUntil(() => host.Fragment is ContractFragment && host.Describe().Contains("1000"));
			host.Tap("SIGN");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("Titans"));
			Assert.Equal("Titans", host.Value("NBALife.Player.Properties.TeamId"));
			// After the hire, the balance is 400. Signing the Titans contract brings it to 900, a
			// rise of 500.
			Assert.Equal(900, host.Value("Player.Resources.CheckingAccount").ToInt());
		}

		[Fact]
		public void DealsContractRunsOutAndIsRenegotiated()
		{
			// Starts from places with the Titans contract already signed, so Deals lists a running
			// 10-minute term.
			using var host = FormsHost.OnPlaces("MELTANIALife.NBALife.UI.Systems.LockerRoom.TeamSelection.Teams.Titans.Sign");
			host.Tap("Phone");
			host.RunUntil(() => host.Popup is PhoneView);
			host.Tap("Deals");
			host.RunUntil(() => host.Fragment is DealsFragment && host.Describe().Contains("EXPIRES IN 9:"));
			host.Tap("Titans");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("label: 9:"));
			// The 10-minute term loses 5 minutes to the owned speed-up and 5 to one bought for juice;
			// the speed-up page closes when nothing is left.
			host.Tap("SpeedUps");
			host.RunUntil(() => host.Fragment is DealsSpeedUpFragment && host.Describe().Contains("TEAM CONTRACT"));
			host.Tap("USE");
			// After USE, the timer reads 4:xx, 5 minutes less than the 9:xx shown before.
			host.RunUntil(() => host.Describe().Contains("label: 4:"));
			// "2" buys and uses a second speed-up. That takes off the remaining time, so the
			// contract expires and the status turns Inactive.
			host.Tap("2");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("EXPIRED"));
			Assert.Equal("Inactive", host.Value("Player.System.Salary.TeamContractStatus"));
			// Another team's contract replaces it, and the Deals list left open counts its term down.
			host.Tap("CHANGE TEAMS");
			host.RunUntil(() => host.Fragment is TeamsFragment);
			host.Tap("Comets");
			host.RunUntil(() => host.Fragment is TeamFragment);
			host.Tap("VIEW CONTRACTS");
			host.RunUntil(() => host.Fragment is ContractFragment && host.Describe().Contains("800"));
			host.Tap("SIGN");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("EXPIRES IN 9:"));
			for (var i = 0; i < 5; i++)
				host.Tap("Back");
			host.RunUntil(() => host.Fragment is DealsFragment && host.Describe().Contains("Comets EXPIRES IN 9:"));

			// Ten minutes is the full term, so the Comets contract is expired when it is opened.
			host.Invoke(() => host.Game.Update(host.Game.Time.AddMinutes(10)));
			host.Tap("Comets");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("EXPIRED"));
			host.Tap("RENEGOTIATE");
			host.RunUntil(() => host.Fragment is ContractFragment);
			host.Tap("SIGN");
			host.RunUntil(() => host.Fragment is ContractDetailsFragment && host.Describe().Contains("EXPIRES IN 9:"));
			// Renegotiating and signing again starts a new 10-minute term and sets the status back
			// to Active.
			Assert.Equal("Active", host.Value("Player.System.Salary.TeamContractStatus"));
		}

		[Fact]
		public void MailerReplyIsSent()
		{
			using var host = OpenApp("Mailer");
			Assert.Contains("Welcome", host.Describe());
			host.Tap("ViewCell");
			host.RunUntil(() => host.Fragment is MailerMessageFragment);
			host.Tap("Block");
			// Block asks for confirmation. Yes adds the sender to the blocked users under the
			// lowercase id "scout".
			host.Tap("Yes");
			host.RunUntil(() => host.Fragment is MailerFragment);
			Assert.Equal("Scout", host.Value("Player.Friends.BlockedUsers.scout.Name"));
			host.Tap("ReplyRed");
			host.RunUntil(() => host.Fragment is MailerReplyFragment && host.Describe().Contains("Scout"));
			// Opening the message for the reply has set its Unread count to 0.
			Assert.Equal(0, host.Value("NBALife.Player.Properties.MessageList.Welcome.Unread").ToInt());
			host.TypeText("Subject", "Thanks");
			host.TypeText("Message", "Glad to be here.");
			host.Tap("SEND");
			host.RunUntil(() => host.Fragment is MailerFragment);
			// Single() also checks that exactly one message was sent. Its model path is then used
			// to read the fields that were sent.
			var sent = host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>("NBALife.Player.Properties.SentList").Elements.Single());
			Assert.Equal("scout", host.Value(sent.Path + ".UserID"));
			Assert.Equal("Glad to be here.", host.Value(sent.Path + ".Message"));

			// The welcome's sender is a player the server knows: his stats open from the inbox.
			host.Tap("Scout");
			host.RunUntil(() => host.Fragment is PlayerFragmentView && host.Describe().Contains("SCOUT"));
		}

		[Fact]
		public void RankingsListThePlayersByFame()
		{
			using var host = OpenApp("Rankings");
			// Sets the current player's fame to 50 on the server. Bob, created on the server as a
			// second player, keeps fame 0.
			host.RunOnServer("MELTANIALife.Player.Properties.Fame.Set", ("_Value", 50));
			host.RunOnServerFor(host.NewPlayerOnServer(), "MELTANIALife.Game.Systems.PlayerCreation.CreatePlayer",
				("_PlayerAvatar", "Avatar1"), ("_PlayerPosition", "Center"), ("_PlayerName", "Bob"), ("_PlayerNumber", 9));
			host.Tap("GLOBAL");
			host.RunUntil(() => host.Fragment is RankingsListFragment && host.Describe().Contains("label: Bob"));
			// Best first: Ann's row (fame 50) ranks 1, and Bob's (fame 0) comes after it.
			Assert.Matches(@"(?s)label: Ann\s+label: RANK 1\s+label: 50\s.*label: Bob\s", host.Describe());
		}

		[Fact]
		public void RankingsTabsListTheLoadedPlayersBackFromTheList()
		{
			using var host = OpenApp("Rankings");
			host.RunOnServer("MELTANIALife.Player.Properties.Fame.Set", ("_Value", 50));
			host.Tap("GLOBAL");
			host.RunUntil(() => host.Fragment is RankingsListFragment && host.Describe().Contains("label: Ann"));
			host.Tap("Back");
			// Back to the tab page, the players loaded by the list are still shown, with Ann's
			// fame of 50.
			host.RunUntil(() => host.Fragment is RankingsFragment && host.Describe().Contains("label: Ann"));
			Assert.Contains("label: 50", host.Describe());
		}

		[Fact]
		public void SpotlightFindsAPlayerTheServerKnows()
		{
			using var host = OpenApp("Spotlight");
			host.RunOnServerFor(host.NewPlayerOnServer(), "MELTANIALife.Game.Systems.PlayerCreation.CreatePlayer",
				("_PlayerAvatar", "Avatar1"), ("_PlayerPosition", "Center"), ("_PlayerName", "Bob"), ("_PlayerNumber", 9));

			// The search text "bo" is a lowercase part of the name, yet it finds Bob, shown as
			// BOB.
			host.TypeText("_searchEntry", "bo");
			host.Tap("SEARCH");
			host.RunUntil(() => host.Describe().Contains("BOB"));
			host.Tap("VIEW");
			host.RunUntil(() => host.Fragment is PlayerFragmentView);
		}
	}
}
