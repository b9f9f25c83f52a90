using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The main page's top bar and bottom navigation (issue 9): fame, watch, crew and backpack,
	/// each opened from its button and driven by its main button.
	/// </summary>
	public class ScreensCrewTests
	{
		/// <summary>
		/// A finished player (Ann) on the Places map.
		/// </summary>
		static FormsHost OnPlaces()
		{
			var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			host.RunOnServer("MELTANIALife.Game.Systems.PlayerCreation.CreatePlayer",
				("_PlayerAvatar", "Avatar2"), ("_PlayerPosition", "PointGuard"), ("_PlayerName", "Ann"), ("_PlayerNumber", 7));
			host.RunOnServer("MELTANIALife.Player.Navigation.LoadScreen.Set", ("_Value", "Places"));
			host.Restart();
			host.RunUntil(() => host.Page is MainPage && host.Fragment is PlacesFragment);
			return host;
		}

		static object Value(FormsHost host, string path) =>
			host.Invoke(() => host.Game.Resolver.Lookup<ElementViewModel>(path)?.Value.Unwrap());

		[Fact]
		public void FameShowsThePlayersProfileAndItsCrewAdvertOpensTheCrewScreen()
		{
			using var host = OnPlaces();
			host.Tap("FAME");
			host.RunUntil(() => host.Popup is FamePopup);
			Assert.Contains("ANN", host.Describe());
			host.Tap("JOIN");
			host.RunUntil(() => host.Popup is CrewlessView);
		}

		[Fact]
		public void WatchGiftOpenedFromItsBoxPaysItsReward()
		{
			using var host = OnPlaces();
			host.Tap("WatchIcon");
			host.RunUntil(() => host.Popup is WatchView);
			Assert.Contains("12000", host.Describe());
			host.Tap("_boxButton");
			host.RunUntil(() => "Collected".Equals(Value(host, "Player.Interfaces.Watch.Gifts.Gift1.Status")));
			Assert.Equal(550, Value(host, "Player.Resources.CheckingAccount").ToInt());
		}

		[Fact]
		public void CrewCreatedFromTheCrewlessScreenShowsOnTheCrewScreen()
		{
			using var host = OnPlaces();
			host.Tap("CrewIcon");
			host.RunUntil(() => host.Popup is CrewlessView);
			host.Tap("CREATE A CREW");
			host.RunUntil(() => host.Popup is CrewEditView);
			host.TypeText("CREW NAME", "Hoopers");
			host.Tap("SAVE EDITS");
			host.RunUntil(() => host.Popup is CrewView);
			Assert.Equal("Hoopers", Value(host, "Player.Properties.MyCrew"));
			var screen = host.Describe();
			Assert.Contains("Hoopers", screen);
			Assert.Contains("1/50 MEMBERS", screen);
			Assert.Contains("Ann", screen);
		}

		[Fact]
		public void BoxOpenedFromTheBackpackIsGoneAndItsRewardAdded()
		{
			using var host = OnPlaces();
			host.Tap("PackIcon");
			host.RunUntil(() => host.Popup is BackpackView);
			host.Tap("IconBOXES");
			host.RunUntil(() => host.Describe().Contains("SHOEBOX"));
			host.Tap("OPEN");
			host.RunUntil(() => host.Popup is UseBoxView);
			Assert.Equal(0, Value(host, "Player.GameItems.Boxes.ShoeBox").ToInt());
			Assert.Equal(600, Value(host, "Player.Resources.CheckingAccount").ToInt());
			Assert.Contains("x100", host.Describe());
			host.RunUntil(() => !host.Describe().Contains("SHOEBOX"));
		}
	}
}
