using System;
using WelneRel.Core;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The locker room's schedule tab: the season's games, each row drawn by the template that its
	/// Status names (1 played, 2 next, 3 and 4 coming, 5 locked).
	/// </summary>
	public partial class ScheduleView : Grid
	{
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		private ListView _gameList;

		public ScheduleView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Play on the next game asks first, with the player's health shown; its Continue starts
		/// the game.
		/// </summary>
		private async void OnPlayClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<HealthWarningPopupView>();
		}

		private sealed partial class DataTemplateLoader
		{
			internal object[] parentValues;
		}

		private sealed partial class NextGameTemplate
		{
			internal object[] parentValues;
			internal ScheduleView root;
		}

		/// <summary>
		/// A played game: its result and recap.
		/// </summary>
		private sealed class PlayedGameLoader
		{
			internal object[] parentValues;
			internal ScheduleView root;

			internal object LoadDataTemplate() => new DataTemplateLoader { parentValues = parentValues }.LoadDataTemplate();
		}

		/// <summary>
		/// A coming game.
		/// </summary>
		private sealed class ComingGameLoader
		{
			internal object[] parentValues;
			internal ScheduleView root;

			internal object LoadDataTemplate() => root.LoadDataTemplate();
		}

		private sealed class LaterGameLoader
		{
			internal object[] parentValues;
			internal ScheduleView root;

			internal object LoadDataTemplate() => root.LoadDataTemplate();
		}
	}
}
