/*
 * Sends the player to whatever screen the game's recommended agenda entry names. Navigate looks up
 * a recommended element and uses its value as the path of a second element. It then switches on
 * that element's "Navigation" child string. Some cases replace the root fragment, some open popups
 * and then highlight a nav bar slot, and the Scroll cases move the PlacesFragment to a building. A
 * flag shared across calls ignores taps while a navigation is still being awaited, and the finally
 * block clears it and re-enables the places fragment.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Models;
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class AgendaInfoView : Border
	{
		/// <summary>
		/// Stays true for the whole awaited handler, so taps that arrive during an await return at
		/// once; the finally block resets it even if a case throws.
		/// </summary>
		private bool _isNavigating;
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		protected readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public AgendaInfoView()
		{
			InitializeComponent();
		}

		private async void Navigate(object sender, EventArgs e)
		{
			if (_isNavigating == true)
				return;

			_isNavigating = true;

			// Found before the try so that the finally block can re-enable it after the
			// ScrollAndClick cases disable it.
			var fragment = _navigation.FindView<PlacesFragment>();

			try
			{
				var resolver = _gameViewModel.Resolver;

				var recommended = resolver.Lookup<ElementViewModel>("NBALife.Player.Interfaces.CellPhone.Apps.Agenda.Recommended");

				if (recommended != null)
				{
					// The recommended element's Value is itself a lookup path. If either lookup
					// returns null, the handler ends without navigating.
					var nav = resolver.Lookup<ElementViewModel>(recommended.Value);

					if (nav != null)
					{
						var name = nav.LookupChildAsString("Navigation");

						// A name matching no case does nothing, and the finally block still runs.
						switch (name)
						{
							case "Workout":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<WorkoutFragment>();
								break;
							}
							case "Gear":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<GearView>();
								break;
							}
							case "House":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<HouseFragment>();
								break;
							}
							case "Stadium":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<LockerRoomFragment>();
								break;
							}
							case "Health":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<HealthFragment>();
								break;
							}
							case "PR":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<PublicRelationsFragment>();
								break;
							}
							case "Practice":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<PracticeSystemFragment>();
								break;
							}
							case "Crew":
							{
								_navigation.MainPage.UnHighlightNavBar();

								//if the player's crew is empty
								var myCrew = resolver.Lookup<ElementViewModel>("NBALife.Player.Properties.MyCrew");

								// A missing element, an empty string or a non-string Value (which
								// `as string` turns into null) all count as having no crew and
								// open CrewlessView.
								if (myCrew == null || string.IsNullOrEmpty(myCrew.Value as string))
								{
									await _navigation.ReplacePopup<CrewlessView>();
								}
								else
								{
									await _navigation.ReplacePopup<CrewView>();
								}

								// The nav bar is cleared before the popup and slot 2 is
								// highlighted after it, just as Watch uses slot 1 and Phone uses
								// slot 5.
								_navigation.MainPage.HighlightNavBar(2);
								break;
							}
							case "Watch":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.ReplacePopup<WatchView>();

								_navigation.MainPage.HighlightNavBar(1);
								break;
							}
							// Unlike most cases, Fame leaves the nav bar highlight alone and
							// passes the whole player element to the popup.
							case "Fame":
							{
								var player = resolver.Lookup<ElementViewModel>("NBALife.Player");
								await _navigation.ShowPopup<FamePopup>(player);
								break;
							}
							case "Phone":
							{
								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.ShowPopup<PhoneView>();

								_navigation.MainPage.HighlightNavBar(5);
								break;
							}
							case "DailyGift":
							{
								await _navigation.ShowPopup(typeof(DailyGiftView));
								break;
							}
							case "LoginStreak":
							{
								await _navigation.ShowPopup(typeof(LoginStreakView));
								break;
							}
							case "ScrollStadium":
							{
								ScrollToBuilding(fragment, "Stadium");
								break;
							}
							case "ScrollAndClickStadium":
							{
								//prevent clicks
								fragment.IsEnabled = false;

								ScrollToBuilding(fragment, "Stadium");

								// The places fragment stays disabled through this 500 ms pause and
								// the fragment switch, so extra taps on it are ignored until the
								// finally block re-enables it.
								await Task.Delay(500);

								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<LockerRoomFragment>();

								break;
							}
							case "ScrollPractice":
							{
								ScrollToBuilding(fragment, "Practice");
								break;
							}
							case "ScrollAndClickPractice":
							{
								//prevent clicks
								fragment.IsEnabled = false;

								ScrollToBuilding(fragment, "Practice");

								await Task.Delay(500);

								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<PracticeSystemFragment>();

								break;
							}
							case "ScrollWorkout":
							{
								ScrollToBuilding(fragment, "Workout");
								break;
							}
							case "ScrollAndClickWorkout":
							{
								//prevent clicks
								fragment.IsEnabled = false;

								ScrollToBuilding(fragment, "Workout");

								await Task.Delay(500);

								_navigation.MainPage.UnHighlightNavBar();

								await _navigation.SetRootFragment<WorkoutFragment>();

								break;
							}
							case "ScrollHealth":
							{
								ScrollToBuilding(fragment, "Health");
								break;
							}
							case "ScrollGear":
							{
								ScrollToBuilding(fragment, "Gear");
								break;
							}
							case "ScrollHouse":
							{
								ScrollToBuilding(fragment, "House");
								break;
							}
							case "ScrollPR":
							{
								ScrollToBuilding(fragment, "PR");
								break;
							}
							case "ScrollLoginStreak":
							{
								// The building keys here are "Streak" and "Daily", which differ
								// from the navigation names.
								ScrollToBuilding(fragment, "Streak");
								break;
							}
							case "ScrollDailyGift":
							{
								ScrollToBuilding(fragment, "Daily");
								break;
							}
						}
					}
				}
			}
			finally
			{
				_isNavigating = false;
				fragment.IsEnabled = true;
			}
		}

		/// <summary>
		/// Only a changed ScrollTo target is assigned. When the target already equals name,
		/// Scroll(true) is called directly, so repeating a request for the same building still
		/// scrolls.
		/// </summary>
		private void ScrollToBuilding(PlacesFragment fragment, string name)
		{
			if (fragment.ScrollTo != name)
				fragment.ScrollTo = name; //set first
			else
				fragment.Scroll(true); //scroll again since the target is already set
		}
	}
}
