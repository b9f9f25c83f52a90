using System;
using System.Linq;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms
{
	public partial class MainPage : BasePage
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		private Border _gradient;
		private TiledImage _tiledImage;
		private Panel _fragment;
		private Button _bizTeam;
		private Button _back;
		private Grid _popupGrid;
		private BlurView _blurView;
		private Grid _bottomNav;
		private TintedImage _watchImage;
		private TintedImage _crewImage;
		private TintedImage _placesImage;
		private TintedImage _backPackImage;
		private Button _backPackButton;
		private BoxImage _boxImage;
		private TintedImage _phoneImage;
		private Grid _bizTeamDialog;
		private BlurView _bizTeamBlur;
		private Image _bizTeamAvatar;
		private Grid _bizTeamBubble;
		private ContentView _bizTeamContent;
		private SpotlightView _spotlight;
		private TutorialDialog _tutorialDialog;
		private Grid _topmostPopupGrid;
		private BlurView _topmostBlurView;
		private CircleSpinnerView _spinner;

		public MainPage()
		{
			InitializeComponent();

			var tapper = new TapGestureRecognizer { Command = new Command(OnTutorialTapped) };
			_tutorialDialog.Tapper.GestureRecognizers.Add(tapper);

			_fragment.ChildAdded += OnFragmentChanged;
			_fragment.ChildRemoved += OnFragmentChanged;
			_popupGrid.ChildRemoved += OnPopupRemoved;

			// The places map is added by InitializeComponent, before the handlers above exist.
			ApplyTheme(_fragment.Children.LastOrDefault());
			HighlightNavBar(3);
		}

		public override Button BackButton => _back;

		public override Grid PopupGrid => _popupGrid;

		public override BlurView BlurView => _blurView;

		public override Grid TopmostPopupGrid => _topmostPopupGrid;

		public override BlurView TopmostBlurView => _topmostBlurView;

		public override View BottomNavigation => _bottomNav;

		public override Panel Fragment => _fragment;

		public override TutorialDialog TutorialDialog => _tutorialDialog;

		public override View Spinner => _spinner;

		public override SpotlightView Spotlight => _spotlight;

		/// <summary>
		/// Tints the bottom navigation icon at the 1-based index (1 Watch, 2 Crew, 3 Places,
		/// 4 Backpack, 5 Phone) and clears the others.
		/// </summary>
		public void HighlightNavBar(int index)
		{
			UnHighlightNavBar();
			var images = NavigationImages();
			if (index >= 1 && index <= images.Length)
			{
				images[index - 1].SetValue(TintedImage.TintColorProperty, (Color)Application.Current.Resources["NavBarHighlightColor"]);
			}
		}

		public void UnHighlightNavBar()
		{
			foreach (var image in NavigationImages())
			{
				image.SetValue(TintedImage.TintColorProperty, Color.White);
			}
		}

		/// <summary>
		/// Shows the team advisor button for the current fragment's Theme.BizTeam position (for
		/// example "Stylist" reads Player.BizTeam.Stylist). Without one the button hides, since its
		/// visibility is bound to a non-null context.
		/// </summary>
		public void UpdateBizTeam()
		{
			HideBizTeamDialog();

			var bizTeam = CurrentBizTeam();
			_bizTeam.BindingContext = string.IsNullOrEmpty(bizTeam)
				? null
				: _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.BizTeam." + bizTeam);
		}

		private TintedImage[] NavigationImages()
		{
			return new[] { _watchImage, _crewImage, _placesImage, _backPackImage, _phoneImage };
		}

		private string CurrentBizTeam()
		{
			var fragment = _navigation.CurrentFragment;
			return fragment == null ? null : fragment.GetValue(Theme.BizTeamProperty) as string;
		}

		private void OnFragmentChanged(object sender, ElementEventArgs e)
		{
			ApplyTheme(_navigation.CurrentFragment);
			UpdateBizTeam();
		}

		/// <summary>
		/// The page background follows the shown fragment's Theme: its gradient colours and angle,
		/// and whether the tiled pattern is drawn over them.
		/// </summary>
		private void ApplyTheme(View fragment)
		{
			if (fragment == null)
				return;

			_gradient.SetValue(Border.StartColorProperty, fragment.GetValue(Theme.StartColorProperty));
			_gradient.SetValue(Border.EndColorProperty, fragment.GetValue(Theme.EndColorProperty));
			_gradient.SetValue(Border.AngleProperty, fragment.GetValue(Theme.AngleProperty));
			_tiledImage.IsVisible = !(bool)fragment.GetValue(Theme.HideTiledImageProperty);
		}

		/// <summary>
		/// Once the last popup is gone (only the blur is left), the highlight returns to Places when
		/// the map is shown, and is cleared otherwise.
		/// </summary>
		private void OnPopupRemoved(object sender, ElementEventArgs e)
		{
			if (_popupGrid.Children.Any(c => c != _blurView))
				return;

			if (_navigation.CurrentFragment is PlacesFragment)
				HighlightNavBar(3);
			else
				UnHighlightNavBar();
		}

		private async void OnFameClicked(object sender, EventArgs e)
		{
			var player = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player");
			await _navigation.ShowPopup<FamePopup>(player);
		}

		private async void OnAvatarClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<PlayerView>();
		}

		private async void OnPurchaseClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<ShopView>();
		}

		/// <summary>
		/// Opens the advisor dialog: the hired member's picture, a greeting, and the member's own
		/// fragment (Theme.BizTeam "Stylist" shows StylistFragment) fading in below.
		/// </summary>
		private async void OnBizTeamClicked(object sender, EventArgs e)
		{
			var element = _bizTeam.BindingContext as ElementViewModel;
			if (element == null)
				return;

			_bizTeamAvatar.BindingContext = _gameViewModel.Resolver.Lookup<ElementViewModel>("This.Current", element);

			var type = Type.GetType(typeof(MainPage).Namespace + ".Views." + CurrentBizTeam() + "Fragment");
			_bizTeamContent.Content = type == null ? null : (View)Activator.CreateInstance(type);
			_bizTeamContent.Opacity = 0;
			_bizTeamDialog.IsVisible = true;
			await _bizTeamContent.FadeTo(1, 250);
		}

		private void OnDialogCloseTapped(object sender, EventArgs e)
		{
			HideBizTeamDialog();
		}

		private void HideBizTeamDialog()
		{
			_bizTeamDialog.IsVisible = false;
			_bizTeamContent.Opacity = 0;
			_bizTeamContent.Content = null;
		}

		private async void OnWatchClicked(object sender, EventArgs e)
		{
			UnHighlightNavBar();
			await _navigation.ReplacePopup<WatchView>();
			HighlightNavBar(1);
		}

		private async void OnCrewClicked(object sender, EventArgs e)
		{
			// A disabled crew button shows the locked notice instead of either crew view.
			if (_gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Buttons.Crew")?.LookupChildAsInt("Disabled") == 1)
			{
				await _navigation.ShowPopup<OkayPopUp>("SystemLocked".Localize());
				return;
			}

			UnHighlightNavBar();
			var myCrew = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew");
			if (myCrew == null || string.IsNullOrEmpty(myCrew.Value as string))
				await _navigation.ReplacePopup<CrewlessView>();
			else
				await _navigation.ReplacePopup<CrewView>();
			HighlightNavBar(2);
		}

		private async void OnPlacesClicked(object sender, EventArgs e)
		{
			await _navigation.HidePopup();
			if (!(_navigation.CurrentFragment is PlacesFragment))
				await _navigation.SetRootFragment<PlacesFragment>();
			HighlightNavBar(3);
		}

		private async void OnBackPackClicked(object sender, EventArgs e)
		{
			UnHighlightNavBar();
			await _navigation.ShowPopup<BackpackView>();
			HighlightNavBar(4);
		}

		private async void OnPhoneClicked(object sender, EventArgs e)
		{
			UnHighlightNavBar();
			await _navigation.ShowPopup<PhoneView>();
			HighlightNavBar(5);
		}
	}
}
