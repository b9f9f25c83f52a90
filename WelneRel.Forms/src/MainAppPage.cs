/*
 * Builds a page with a header row above a fragment row, and lays the popup grid, spotlight,
 * tutorial dialog, topmost popup grid and spinner over both rows. The header holds the title and a
 * left slot that starts out holding the back button. Each time a child is added to or removed from
 * the fragment panel, OnFragmentChanged copies the Theme title, gradient and left view of
 * NavigationService's current fragment into the header.
 */
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// A phone app shown full screen (the deals app, and each app the phone opens modally). Its
	/// header takes the title, gradient and left view of the current fragment's Theme settings;
	/// without a left view the page's back button pops a fragment, or leaves the app on its first.
	/// </summary>
	public class MainAppPage : BasePage
	{
		private readonly Border _header = new Border { BorderWidth = 0 };
		private readonly Label _title = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
		private readonly Xaml.Button _back = new Xaml.Button { ElementId = "Back", HorizontalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent };
		private readonly ContentView _left = new ContentView { HorizontalOptions = LayoutOptions.Start };
		private readonly Panel _fragment = new Panel();
		private readonly Grid _popupGrid = new Grid { IsVisible = false };
		private readonly BlurView _blurView = new BlurView();
		private readonly Grid _topmostPopupGrid = new Grid { IsVisible = false };
		private readonly BlurView _topmostBlurView = new BlurView();
		private readonly SpotlightView _spotlight = new SpotlightView();
		private readonly TutorialDialog _tutorialDialog = new TutorialDialog();
		private readonly CircleSpinnerView _spinner = new CircleSpinnerView { IsVisible = false };

		public MainAppPage()
		{
			BackgroundColor = (Color)Application.Current.Resources["AppPageGray"];
			// The title size and the header height go through ResolutionExtensions.Scale, so they
			// follow the screen height relative to the design height.
			_title.FontSize = ResolutionExtensions.Scale(20);
			Fonts.SetFontType(_title, FontType.Italic);
			_back.Children.Add(new Xaml.Image { Source = "Back.png" });
			// The back command is taken from a NavigateExtension set to Fragment mode and the Back
			// operation.
			_back.Command = new NavigateExtension { Mode = NavigationMode.Fragment, Operation = NavigationOperation.Back }.GetCommand(_back);
			_header.HeightRequest = ResolutionExtensions.Scale(60);
			_header.Children.Add(_title);
			_left.Content = _back;
			_header.Children.Add(_left);
			_popupGrid.Children.Add(_blurView);
			_topmostPopupGrid.Children.Add(_topmostBlurView);
			_tutorialDialog.Tapper.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTutorialTapped) });
			// Both events run the same handler, so the header follows pushes as well as pops of
			// fragments.
			_fragment.ChildAdded += OnFragmentChanged;
			_fragment.ChildRemoved += OnFragmentChanged;

			var root = new Grid { RowSpacing = 0 };
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// The Auto row takes the header's scaled height, and the Star row gives the rest of
			// the page to the fragment.
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			root.Children.Add(_header);
			// The fragment goes in row 1, column 0; the header, added without a position, sits in
			// row 0.
			root.Children.Add(_fragment, 0, 1);
			foreach (var layer in new View[] { _popupGrid, _spotlight, _tutorialDialog, _topmostPopupGrid, _spinner })
			{
				// Spanning both rows makes each layer cover the header as well as the fragment.
				// Because the layers are added after both rows' views, they draw above them.
				Grid.SetRowSpan(layer, 2);
				root.Children.Add(layer);
			}

			Content = root;
		}

		/// <summary>
		/// None for NavigationService to hide on a first fragment: here back leaves the app there.
		/// </summary>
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

		private void OnFragmentChanged(object sender, ElementEventArgs e)
		{
			var fragment = _navigation.CurrentFragment;
			// With no current fragment, the header keeps its previous title, colours and left
			// view.
			if (fragment == null)
				return;

			_title.Text = Theme.GetTitle(fragment);
			_header.StartColor = Theme.GetStartColor(fragment);
			_header.EndColor = Theme.GetEndColor(fragment);
			_header.Angle = Theme.GetAngle(fragment);
			// A fragment with no Theme left view gets the back button again, so the custom view of
			// an earlier fragment doesn't stay in the slot.
			_left.Content = Theme.GetLeftView(fragment) ?? _back;
		}
	}
}
