using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The game on the game page: tonight's matchup with both cards, and Play, which runs the
	/// game's Play action and then shows the result (GameResultsView after a win,
	/// YouLostView after a loss). In training camp sessions 2 and 3 the skill or scout lesson opens
	/// over it first.
	/// </summary>
	public partial class GameView : Border
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		private bool _lessonShown;

		public GameView()
		{
			InitializeComponent();
		}

		protected override async void OnParentSet()
		{
			base.OnParentSet();
			if (Parent == null || _lessonShown)
				return;

			_lessonShown = true;
			var session = _gameViewModel.Resolver.Lookup<ElementViewModel>("Current.TrainingCamp")?.Value.ToInt();
			if (session == 2)
				await _navigation.ShowPopup<TrainingCampSkillPopup>();
			else if (session == 3)
				await _navigation.ShowPopup<TrainingCampScoutPopup>();
		}

		private async void OnPlayClicked(object sender, EventArgs e)
		{
			var game = BindingContext as ElementViewModel;
			var play = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Play", game);
			if (play == null || await play.Execute() != null)
				return;

			if (_gameViewModel.Resolver.Lookup<ElementViewModel>("This.Won", game)?.Value.ToInt() == 1)
				await _navigation.SetRootFragment<GameResultsView>(game);
			else
				await _navigation.SetRootFragment<YouLostView>(game);
		}
	}
}
