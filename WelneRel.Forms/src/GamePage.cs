/*
 * Builds the slots that BasePage asks for as one Grid with no rows or columns, so all of its
 * children share one cell. In that cell, later children draw above earlier ones: the fragment, the
 * popup grid, the spotlight, the tutorial dialog, the topmost popup grid and the spinner. The page
 * has no header, back button or bottom navigation, so those slots return null.
 */
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// The full-screen host of a game view, shown modally; its fragments fill the whole page.
	/// </summary>
	public class GamePage : BasePage
	{
		private readonly Panel _fragment = new Panel();
		/// <summary>
		/// The popup grids and the spinner start hidden, so only the fragment shows until one of
		/// them is made visible.
		/// </summary>
		private readonly Grid _popupGrid = new Grid { IsVisible = false };
		private readonly BlurView _blurView = new BlurView();
		private readonly Grid _topmostPopupGrid = new Grid { IsVisible = false };
		private readonly BlurView _topmostBlurView = new BlurView();
		private readonly SpotlightView _spotlight = new SpotlightView();
		private readonly TutorialDialog _tutorialDialog = new TutorialDialog();
		private readonly CircleSpinnerView _spinner = new CircleSpinnerView { IsVisible = false };

		public GamePage()
		{
			BackgroundColor = (Color)Application.Current.Resources["GameEndColor"];
			// Each BlurView is the first child of its popup grid, so popups added later lie above
			// it.
			_popupGrid.Children.Add(_blurView);
			_topmostPopupGrid.Children.Add(_topmostBlurView);
			// A tap on the dialog's Tapper runs BasePage.OnTutorialTapped.
			_tutorialDialog.Tapper.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTutorialTapped) });

			Content = new Grid
			{
				Children = { _fragment, _popupGrid, _spotlight, _tutorialDialog, _topmostPopupGrid, _spinner }
			};
		}

		public override Xaml.Button BackButton => null;
		public override Grid PopupGrid => _popupGrid;
		public override BlurView BlurView => _blurView;
		public override Grid TopmostPopupGrid => _topmostPopupGrid;
		public override BlurView TopmostBlurView => _topmostBlurView;
		public override View BottomNavigation => null;
		public override Panel Fragment => _fragment;
		public override TutorialDialog TutorialDialog => _tutorialDialog;
		public override View Spinner => _spinner;
		public override SpotlightView Spotlight => _spotlight;
	}
}
