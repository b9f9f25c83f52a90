/*
 * Builds the workout list and its notification banner when the view is created. A resource
 * dictionary on the list holds three row templates, keyed Running, Waiting and Collect, and a
 * StatusTemplateSelector becomes the list's item template. The banner is shown only if the game's
 * resolver finds its element and that element's value converts to 1. Tapping the banner hides it.
 * The speed-up handler opens SpeedUpPopup for the workout queue, found through the same resolver.
 * The nested template classes receive the list and the fragment through fields set before their
 * LoadDataTemplate runs.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The workout place: the exercise slots with the row template their Status names (Running,
	/// Waiting, Collect), and a banner when a workout finished while the player was away.
	/// </summary>
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
		/// <summary>
		/// Key passed to Resolver.Lookup to find the QueueViewModel that the speed-up popup
		/// receives.
		/// </summary>
		private const string WorkoutQueueId = "MELTANIALife.Player.Queues.WorkoutQueue";

		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public WorkoutFragment()
		{
			// Runs first because _exercises and _notification, used below, come from the XAML it
			// loads.
			InitializeComponent();

			// The Running and Collect templates share this one array, which holds the list and the
			// fragment.
			var parents = new object[] { _exercises, this };
			_exercises.Resources = new ResourceDictionary
			{
				{ "Running", new DataTemplate(new RunningCellTemplate { parentValues = parents, root = this }.LoadDataTemplate) },
				{ "Waiting", CreateWaitingExerciseTemplate() },
				{ "Collect", new DataTemplate(new CollectCellTemplate { parentValues = parents }.LoadDataTemplate) }
			};
			_exercises.ItemTemplate = new StatusTemplateSelector();
			// The int cast drops any fraction of the scaled height.
			_exercises.RowHeight = (int)ResolutionExtensions.Scale(60);

			var notification = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.Notifications.Places.Workout");
			// A missing element hides the banner, and so does any value other than 1, such as 0 or
			// 2.
			_notification.IsVisible = notification != null && notification.Value.ToInt() == 1;
			// Hiding only changes IsVisible here. The element's value is left as it is.
			_notification.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(HideNotification) });
		}

		public void HideNotification()
		{
			_notification.IsVisible = false;
		}

		private async void OnSpeedUpClicked(object sender, EventArgs e)
		{
			// Shows the popup for whatever queue the lookup returns, which may be null.
			await _navigation.ShowPopup<SpeedUpPopup>(_gameViewModel.Resolver.Lookup<QueueViewModel>(WorkoutQueueId));
		}

		private sealed partial class RunningCellTemplate
		{
			internal object[] parentValues;
			internal WorkoutFragment root;
		}

		private sealed partial class CollectCellTemplate
		{
			internal object[] parentValues;
		}
	}
}
