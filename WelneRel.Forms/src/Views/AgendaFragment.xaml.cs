/*
 * Builds a grouped agenda list from game data and turns a tap on a task into a screen change, a
 * popup or a scroll inside the places screen. The constructor reads two element lists through the
 * game view model's resolver and binds them to the list. OnItemSelected stops early when the
 * agenda is disabled or the task's requirement is met; otherwise it switches on the task's
 * Navigation string. ScrollTo then finds a PlacesFragment, or makes one the root first, and
 * scrolls it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class AgendaFragment : MaskedContentView
	{
		//View Models
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		/// <summary>
		/// Both services are resolved when the instance is created, before the constructor body
		/// runs, and the selection handler and ScrollTo share them.
		/// </summary>
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public AgendaFragment()
		{
			// Must run first: it builds the XAML tree, which holds the _list control used below.
			InitializeComponent();

			//Create the groups...
			List<Group<string, ElementViewModel> > groups = new List<Group<string, ElementViewModel> >();

			//Collectable
			ElementViewModel collectableView = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.Interfaces.CellPhone.Apps.Agenda.CollectableTaskList");
			// The collectable group is added only when the list exists and has at least one
			// element, so it is the first header and never shows empty.
			if(collectableView != null && collectableView.Elements != null && collectableView.Elements.Count > 0)
				groups.Add(new Group<string, ElementViewModel>("Collectable".Localize(), collectableView.Elements));

			// Each child of the active list becomes its own group, titled with its localized Id
			// and holding its child elements. With three children, three groups follow the
			// collectable one; a missing active list adds none.
			ElementViewModel activeView = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.Interfaces.CellPhone.Apps.Agenda.ActiveTaskList");
            if (activeView != null)
            {
                foreach (ElementViewModel evm in activeView.Elements)
                    groups.Add(new Group<string, ElementViewModel>(evm.Id.Localize(), evm.Elements));
            }
            _list.ItemsSource = groups;
		}

		/// <summary>
		/// Clearing SelectedItem at the end raises this handler again with a null item, which the
		/// outer check ignores.
		/// </summary>
		async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if(e.SelectedItem != null)
			{
				//Check and make sure we shouldn't disable the menu
				ElementViewModel disabled = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Buttons.Agenda-Nav.Disabled");
				// Returns before the selection is cleared, so the tapped row stays selected while
				// the agenda is disabled.
				if(disabled != null && disabled.Value.ToInt() == 1)
					return;

				ElementViewModel evm = (ElementViewModel)e.SelectedItem;

				//Check and see if we have hit our requirement
				int requirement = evm.LookupChildAsInt("Requirement");
				int rValue = evm.LookupChildAsInt("RequirementValue");
				// Equal values mark the task as finished, so a tap does nothing: Requirement 5
				// with RequirementValue 5 returns, while 3 against 5 goes on to navigate.
				if(requirement == rValue)
					return;

				//See about navigation...
				string navigation = evm.LookupChildAsString("Navigation");
				if (!string.IsNullOrEmpty(navigation))
				{
					// Runs for every non-empty Navigation value, including locked systems and
					// scroll targets.
					_navigation.MainPage.UnHighlightNavBar();
					switch (navigation)
					{
						// Each system case reads that system's SystemStatus. Any value other than
						// "Locked", including null, counts as unlocked.
						case "Workout":
							string unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.Workout").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								// Both hide calls start before either is awaited, so the modal and
								// the popup close at the same time.
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								// The root fragment is replaced only when another fragment is
								// current, so an open Workout screen is kept as it is.
								if(!(_navigation.CurrentFragment is WorkoutFragment))
									await _navigation.SetRootFragment<WorkoutFragment>();
							}
							else
								await _navigation.ShowPopup<OkayPopUp>("SystemLocked".Localize());
							break;

						case "Gear":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.Gear").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if(!(_navigation.CurrentFragment is GearView))
									await _navigation.SetRootFragment<GearView>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "House":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.House").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if (!(_navigation.CurrentFragment is HouseFragment))
									await _navigation.SetRootFragment<HouseFragment>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "Stadium":
							// The "Stadium" entry checks the LockerRoom system and opens
							// LockerRoomFragment.
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.LockerRoom").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if (!(_navigation.CurrentFragment is LockerRoomFragment))
									await _navigation.SetRootFragment<LockerRoomFragment>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "Health":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.Health").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if (!(_navigation.CurrentFragment is HealthFragment))
									await _navigation.SetRootFragment<HealthFragment>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "PR":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.PR").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if (!(_navigation.CurrentFragment is PublicRelationsFragment))
									await _navigation.SetRootFragment<PublicRelationsFragment>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "Practice":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.Practice").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								Task hideModal = _navigation.HideModal();
								Task hidePopup = _navigation.HidePopup();
								await hideModal;
								await hidePopup;
								if (!(_navigation.CurrentFragment is PracticeSystemFragment))
									await _navigation.SetRootFragment<PracticeSystemFragment>();
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						// Crew hides the modal before the lock check, so a locked crew still
						// closes it and then shows the locked popup.
						case "Crew":
							await _navigation.HideModal();
							_navigation.MainPage.UnHighlightNavBar();

							ElementViewModel myCrew = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.Properties.MyCrew");
							if(_gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.Buttons.Crew").LookupChildAsInt("Disabled") == 1)
							{
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
								// Leaves the switch early, so the nav bar is not highlighted for a
								// locked crew.
								break;
							}
							// With no MyCrew element, or a Value that is not a non-empty string,
							// the crewless view replaces the current popup.
							if(myCrew == null || string.IsNullOrEmpty(myCrew.Value as string))
								await _navigation.ReplacePopup<CrewlessView>();
							else
								await _navigation.ReplacePopup<CrewView>();
							// Highlights nav bar slot 2 once the crew popup is up; Watch uses slot
							// 1 and ScrollTo uses slot 3.
							_navigation.MainPage.HighlightNavBar(2);
							break;

						case "Watch":
							await _navigation.HideModal();
							_navigation.MainPage.UnHighlightNavBar();
							await _navigation.ReplacePopup<WatchView>();
							_navigation.MainPage.HighlightNavBar(1);
							break;

						case "Fame":
							await _navigation.HideModal();
							ElementViewModel p = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player");
							// The whole player element is passed so the fame popup can read its
							// data.
							await _navigation.ReplacePopup<FamePopup>(p);
							break;

						case "Phone":
							await _navigation.HideModal();
							break;

						// DailyGift and LoginStreak only hide the modal, since ReplacePopup swaps
						// out any open popup.
						case "DailyGift":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.DailyGift").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								await _navigation.HideModal();
								await _navigation.ReplacePopup(typeof(DailyGiftView));
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						case "LoginStreak":
							unlocked = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.LoginStreak").LookupChildAsString("SystemStatus");
							if(unlocked != "Locked")
							{
								await _navigation.HideModal();
								await _navigation.ReplacePopup(typeof(LoginStreakView));
							}
							else
								await _navigation.ShowPopup < OkayPopUp> ("SystemLocked".Localize());
							break;

						// Scroll cases pass the name PlacesFragment uses for the section;
						// LoginStreak maps to "Streak" and DailyGift to "Daily".
						case "ScrollStadium":
							// ScrollTo is async void and is not awaited, so the selection below is
							// cleared before the scroll finishes.
							ScrollTo("Stadium");
							break;

						case "ScrollPractice":
							ScrollTo("Practice");
							break;

						case "ScrollHealth":
							ScrollTo("Health");
							break;

						case "ScrollGear":
							ScrollTo("Gear");
							break;

						case "ScrollHouse":
							ScrollTo("House");
							break;

						case "ScrollPR":
							ScrollTo("PR");
							break;

						case "ScrollWorkout":
							ScrollTo("Workout");
							break;

						case "ScrollLoginStreak":
							ScrollTo("Streak");
							break;

						case "ScrollDailyGift":
							ScrollTo("Daily");
							break;
					}
				}
				// Reached for any Navigation value, including empty or unmatched ones, so the row
				// can be tapped again.
				_list.SelectedItem = null;
			}
		}

		/// <summary>
		/// Closes any modal and popup, then points a PlacesFragment at the named section, making
		/// PlacesFragment the root first when none is found.
		/// </summary>
		async void ScrollTo(string system)
		{
			Task hideModal = _navigation.HideModal();
			Task hidePopup = _navigation.HidePopup();
			await hideModal;
			await hidePopup;
			PlacesFragment pF = _navigation.FindView<PlacesFragment>();
			if(pF != null)
			{
				// When ScrollTo already holds this name, the same value is not assigned again;
				// Scroll(true) is called directly instead.
				if(pF.ScrollTo != system)
					pF.ScrollTo = system;
				else
					pF.Scroll(true);
			}
			else
			{
				_navigation.MainPage.UnHighlightNavBar();
				await _navigation.SetRootFragment<PlacesFragment>();
				_navigation.MainPage.HighlightNavBar(3);
				// The fragment is looked up again after SetRootFragment so the new instance gets
				// the scroll target.
				pF = _navigation.FindView<PlacesFragment>();
				if (pF != null)
				{
					if (pF.ScrollTo != system)
						pF.ScrollTo = system;
					else
						pF.Scroll(true);
				}
			}
		}
	}
}
