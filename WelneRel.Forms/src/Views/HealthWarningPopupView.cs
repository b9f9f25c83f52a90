/*
 * Handles the popup's OK tap by looking up a start action on the game view model, PvP matchmaking
 * or PvE start as chosen by isPVPMode, and running it. On success it hides the popup, opens the
 * game page as a modal and plays the game theme.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class HealthWarningPopupView : Border
	{
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

		public bool isPVPMode { get; set; }


		private bool _OKClicked;
		async void OnOKClicked (object sender, EventArgs e)
		{
			// Ignores repeat taps while an earlier run is still awaiting; the finally block clears
			// the flag again.
			if (_OKClicked) return;
				
			_OKClicked = true;

			try {

				var action = isPVPMode ?
					_gameViewModel.Resolver.Lookup<ActionViewModel>("PvPGame.FindGame") :
					_gameViewModel.Resolver.Lookup("Game.Systems.LockerRoom.PvE.PvEGame.StartGame").Unwrap() as ActionViewModel;
				if (action == null)
					return;

				// A non-null result from Execute stops here and leaves the popup open.
				if (await action.Execute () != null)
					return;

				await _navigation.HidePopup ();

				if (isPVPMode)
				{
					await _navigation.ShowModal<GamePage, InQueue>(null);
					_soundManager.PlayTheme(SoundFile.GameTheme);
					return;
				}

				if (!isPVPMode)
				{
					await _navigation.ShowModal<GamePage>(typeof(GameView), null);
					_soundManager.PlayTheme(SoundFile.GameTheme);
				}
			} finally {
				_OKClicked = false;
			}
		}
	}
}
