using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xunit;
using Xunit.Abstractions;

namespace WelneRel.Tests
{
	public class ZzPlacesSmokeTmp
	{
		readonly ITestOutputHelper _out;
		public ZzPlacesSmokeTmp(ITestOutputHelper o) { _out = o; }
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
		[Fact]
		public void Health()
		{
			using var host = OnPlaces();
			host.Tap("Health");
			host.RunUntil(() => host.Fragment is HealthFragment);
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("VIEWHEALTHRESTBOOSTS"));
			_out.WriteLine(host.Describe());
			host.Tap("VIEWHEALTHRESTBOOSTS");
			host.RunUntil(() => host.Fragment is HealthRestBoostListFragment);
			_out.WriteLine(host.Describe());
			host.Tap("Back");
			host.RunUntil(() => host.Fragment is HealthFragment);
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("VIEWHEALTHMEALBOOSTS"));
			host.Tap("VIEWHEALTHMEALBOOSTS");
			host.RunUntil(() => host.Fragment is HealthMealBoostListFragment);
			_out.WriteLine(host.Describe());
		}
		[Fact]
		public void House()
		{
			using var host = OnPlaces();
			host.Tap("House");
			host.RunUntil(() => host.Fragment is HouseFragment);
			host.Tap("UPGRADEHOUSE");
			host.RunUntil(() => host.Fragment is UpgradeHouseFragment);
			_out.WriteLine(host.Describe());
			host.Tap("UPGRADE");
			host.RunUntil(() => host.Fragment is BuildHouseFragment);
			_out.WriteLine(host.Describe());
			host.Tap("PLACEORDER");
			host.RunUntil(() => host.Fragment is HouseFragment);
			_out.WriteLine(host.Describe());
		}
		[Fact]
		public void Trainer()
		{
			using var host = OnPlaces();
			host.Tap("Workout");
			host.RunUntil(() => host.Fragment is WorkoutFragment);
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("LEARNNEWEXERCISES"));
			host.Tap("LEARNNEWEXERCISES");
			host.RunUntil(() => host.Fragment is ExerciseListFragment);
			_out.WriteLine(host.Describe());
		}
		[Fact]
		public void PR()
		{
			using var host = OnPlaces();
			host.Tap("PR");
			host.RunUntil(() => host.Fragment is PublicRelationsFragment);
			host.Tap("GreenPlus");
			host.RunUntil(() => host.Popup is ReplenishResourceView);
			_out.WriteLine(host.Describe());
			host.Tap("CANCEL");
			host.RunUntil(() => host.Popup == null);
			host.Tap("BizTeam");
			host.RunUntil(() => host.Describe().Contains("PRDIALOG1"));
			_out.WriteLine(host.Describe());
			host.Tap("RequirementsDETAILS");
			_out.WriteLine(host.Describe());
		}
		[Fact]
		public void Monument()
		{
			using var host = OnPlaces();
			host.Tap("Monument");
			host.RunUntil(() => host.Popup is FutureLevelsView);
			_out.WriteLine(host.Describe());
			host.Tap("Streak");
			host.RunUntil(() => host.Popup is LoginStreakView);
			_out.WriteLine(host.Describe());
		}
	}
}
