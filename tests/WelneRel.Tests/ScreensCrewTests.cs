/*
 * Each test builds its own host already on the places screen and disposes it at the end. Taps name
 * a button by its label or icon, and RunUntil waits until a popup, fragment, game value or screen
 * text matches. Describe returns the screen's text for Contains checks, and Value reads game state
 * by path. Checks run only after the matching wait, so they see the result of the tap.
 */
using System.Threading;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The main page's top bar and bottom navigation: fame, watch, crew and backpack,
	/// each opened from its button and driven by its main button.
	/// </summary>
	public class ScreensCrewTests
	{
		[Fact]
		public void FameShowsThePlayersProfileAndItsCrewAdvertOpensTheCrewScreen()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("FAME");
			host.RunUntil(() => host.Popup is FamePopup);
			Assert.Contains("ANN", host.Describe());
			host.Tap("JOIN");
			host.RunUntil(() => host.Popup is CrewlessView);
		}

		[Fact]
		public void WatchGiftOpenedFromItsBoxPaysItsReward()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("WatchIcon");
			host.RunUntil(() => host.Popup is WatchView);
			Assert.Contains("12000", host.Describe());
			host.Tap("_boxButton");
			// Waits on the gift's status rather than on the screen, so the balance read next
			// already includes the collected reward.
			host.RunUntil(() => "Collected".Equals(host.Value("Player.Interfaces.Watch.Gifts.Gift1.Status")));
			Assert.Equal(550, host.Value("Player.Resources.CheckingAccount").ToInt());
		}

		[Fact]
		public void CrewCreatedFromTheCrewlessScreenShowsOnTheCrewScreen()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("CrewIcon");
			host.RunUntil(() => host.Popup is CrewlessView);
			host.Tap("CREATE A CREW");
			host.RunUntil(() => host.Popup is CrewEditView);
			host.TypeText("CREW NAME", "Hoopers");
			host.Tap("SAVE EDITS");
			host.RunUntil(() => host.Popup is CrewView);
			Assert.Equal("Hoopers", host.Value("Player.Properties.MyCrew"));
			var screen = host.Describe();
			Assert.Contains("Hoopers", screen);
			Assert.Contains("1/50 MEMBERS", screen);
			Assert.Contains("Ann", screen);
		}

		[Fact]
		public void DonationsToACrewBenefitSpendCrewResourceForCrewXPAndLevelTheCrew()
		{
			using var host = FormsHost.OnPlaces();
			// The crew is made on the server first and the client restarted so it loads it; the
			// icon is tapped only once PlacesFragment is back.
			host.RunOnServer("MELTANIALife.Game.Systems.Crew.CrewSetup.EditCrew", ("_CrewName", "Hoopers"));
			host.Restart();
			host.RunUntil(() => host.Fragment is PlacesFragment);
			host.Tap("CrewIcon");
			host.RunUntil(() => host.Popup is CrewView);
			host.Tap("DONATIONS");
			host.RunUntil(() => host.Describe().Contains("CREW CASH"));
			host.Tap("10");
			// After one donation of 10, crew XP is 10 and the screen shows 10 still needed for
			// level 2 and benefit progress 1/5.
			host.RunUntil(() => host.Value("Player.Resources.CrewResource").ToInt() == 10);
			Assert.Equal(10, host.Value("MELTANIALife.Player.Properties.MyCrew.XP").ToInt());
			Assert.Contains("10 TO LEVEL 2", host.Describe());
			Assert.Contains("1/5", host.Describe());
			// The second reaches the crew's threshold, and the benefit's level follows; with no crew resource left, the third gives the reason.
			host.Tap("10");
			host.RunUntil(() => host.Describe().Contains("CREW LEVEL 2"));
			Assert.Contains("2/5", host.Describe());
			Assert.Contains("+15%", host.Describe());
			host.Tap("10");
			host.RunUntil(() => host.Describe().Contains("You need more crew resource to donate."));
			// The refused third donation leaves the host on MainPage.
			Assert.IsType<MainPage>(host.Page);
		}

		[Fact]
		public void BoxOpenedFromTheBackpackIsGoneAndItsRewardAdded()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("PackIcon");
			host.RunUntil(() => host.Popup is BackpackView);
			host.Tap("IconBOXES");
			host.RunUntil(() => host.Describe().Contains("SHOE BOX"));
			// A tap while another use runs is dropped, and leaves that use's flag set.
			BackpackView.Running = true;
			host.Tap("OPEN");
			// A dropped tap changes nothing, so there is nothing to wait for: a fixed pause, then
			// the flag and the box count of 1 show it was ignored.
			Thread.Sleep(500);
			Assert.True(BackpackView.Running);
			Assert.Equal(1, host.Value("Player.GameItems.Boxes.ShoeBox").ToInt());
			BackpackView.Running = false;
			host.Tap("OPEN");
			host.RunUntil(() => host.Popup is UseBoxView);
			// The box count falls from 1 to 0 and the balance is 600.
			Assert.Equal(0, host.Value("Player.GameItems.Boxes.ShoeBox").ToInt());
			Assert.Equal(600, host.Value("Player.Resources.CheckingAccount").ToInt());
			Assert.Contains("x100", host.Describe());
			// The shoe box entry then leaves the backpack list.
			host.RunUntil(() => !host.Describe().Contains("SHOE BOX"));
		}
	}
}
