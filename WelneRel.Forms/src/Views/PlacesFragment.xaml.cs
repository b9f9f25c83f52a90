/*
 * Shows a map of places, scrolls it to the place named by ScrollTo, and routes taps on places to
 * fragments or popups through the navigation service, playing a sound once navigation finishes.
 * Scroll runs when ScrollTo changes and 100 ms after the view gets a parent; losing the parent
 * saves the scroll state. One _isNavigating flag, shared by every tap handler that navigates,
 * makes taps do nothing while an earlier navigation is still awaiting. A place whose status is
 * Locked shows the inline unlock notification, and one that is Unlockable opens an unlock popup
 * instead of navigating.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Services;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelneRel.Forms.Views
{
	public partial class PlacesFragment : MaskedContentView, INotificationHolder
	{
		const string AnimationKeyHint = "Animation_Hint";

		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		/// <summary>
		/// Set before the first await and cleared in each finally, so early returns also release
		/// it.
		/// </summary>
		private bool _isNavigating = false;
		private readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

		public static readonly BindableProperty ScrollToProperty = BindableProperty.Create(nameof(ScrollTo), typeof(string), typeof(PlacesFragment), null, propertyChanged: OnScrollChanged);

		public string ScrollTo
		{
			get { return (string)GetValue(ScrollToProperty); }
			set { SetValue(ScrollToProperty, value); }
		}

		public PlacesFragment ()
		{
			InitializeComponent ();
		}

		protected override async void OnParentSet()
		{
			if (Parent != null)
			{
				await Task.Delay(100);
				Scroll(false);
			}
			if (Parent == null)
			{
				_scroll.Save();
			}
		}

		/// <summary>
		/// The first assignment (old value null) jumps without animation, and later changes
		/// animate. Nothing happens while _scroll is null.
		/// </summary>
		private static void OnScrollChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var fragment = bindable as PlacesFragment;

			if (fragment._scroll != null)
			{
				if (oldValue == null)
				{
					fragment.Scroll(false);
				}
				else
				{
					fragment.Scroll(true);
				}
			}
		}

		/// <summary>
		/// Hides any open unlock notification before moving the map.
		/// </summary>
		public async void Scroll(bool animate = false)
		{
			_unlock.HideNotification();

			// forms bug on android, if called on the same frame as visibility changes
			await Task.Delay(1);

			// by default scroll to stadium
			var x = (double)0;
			var y = (double)0;

			// A null or unknown name falls through to the Stadium case. "Monument" maps to _level.
			switch (ScrollTo)
			{
				case "Gear":
					CalculateScroll(_gear, out x, out y);
					break;
				case "PR":
					CalculateScroll(_pr, out x, out y);
					break;
				case "Practice":
					CalculateScroll(_practice, out x, out y);
					break;
				case "Workout":
					CalculateScroll(_workout, out x, out y);
					break;
				case "Daily":
					CalculateScroll(_daily, out x, out y);
					break;
				case "Streak":
					CalculateScroll(_streak, out x, out y);
					break;
				case "Health":
					CalculateScroll(_health, out x, out y);
					break;
				case "House":
					CalculateScroll(_house, out x, out y);
					break;
				case "Monument":
					CalculateScroll(_level, out x, out y);
					break;
				case "Stadium":
				default:
					// With AutoZoom off, a nonzero saved position is kept, so returning to the map
					// does not recenter it. Otherwise the map centers on the stadium.
					if (!_scroll.AutoZoom)
					{
						if (_scroll.CurrentScrollY != 0 || _scroll.CurrentScrollX != 0)
						{
							x = _scroll.CurrentScrollX;
							y = _scroll.CurrentScrollY;
						}
						else
						{
							CalculateScroll(_stadium, out x, out y);
						}
					}
					else
					{
						CalculateScroll(_stadium, out x, out y);
					}
					break;
			}

			// Skips the call when the target already equals the current offset.
			if (_scroll.ScrollX != x || _scroll.ScrollY != y)
			{
				// The arguments are ordered iOS, Android, WinPhone, so animation is turned off
				// only on Android.
				await _scroll.ScrollToAsync(x, y, Device.OnPlatform(animate, false, animate));
			}
		}

		/// <summary>
		/// Centers the view's zoomed box in the viewport. Example: TranslationX 500, zoom 2, view
		/// width 100, frame width 400 gives 1000 - (400 - 200) / 2 = 900. With content width 1000,
		/// the limit is 2000 - 400 = 1600, so 900 stays. The maximum clamp runs last, so it wins
		/// when the content is smaller than the frame. The Y limit also loses 25 × zoom.
		/// </summary>
		private void CalculateScroll(PlaceView view,out double x,out double y)
		{
			double scrollViewHeight = view.Height;
			double scrollViewWidth = view.Width;

			double sizeFrameHeight = _scroll.Height;
			double sizeFrameWidth = _scroll.Width;

			double posX = view.TranslationX;
			double posY = view.TranslationY;

			var zoom = _scroll.CurrentZoom;

			x = posX * zoom - (sizeFrameWidth - scrollViewWidth * zoom) / 2;
			y = posY * zoom - (sizeFrameHeight - scrollViewHeight * zoom) / 2;

			x = x < 0 ? 0 : x;
			y = y < 0 ? 0 : y;

			var maxXScroll = _scroll.ContentSize.Width * zoom - sizeFrameWidth;
			var maxYScroll = _scroll.ContentSize.Height * zoom - sizeFrameHeight - 25 * zoom;

			x = x > maxXScroll ? maxXScroll : x;
			y = y > maxYScroll ? maxYScroll : y;
		}

		/// <summary>
		/// Each handler passes only a target type and a sound. Workout plays LoadExerciseSystem,
		/// and Arena opens LockerRoomFragment.
		/// </summary>
		private void PRClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(PublicRelationsFragment), SoundFile.PopulatingButtons);
		}

		private void GearClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(GearView), SoundFile.PopulatingButtons);
		}

		private void HouseClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(HouseFragment), SoundFile.PopulatingButtons);
		}

		private void HealthClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(HealthFragment), SoundFile.PopulatingButtons);
		}

		private void ArenaClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(LockerRoomFragment), SoundFile.PopulatingButtons);
		}

		private void PracticeClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(PracticeSystemFragment), SoundFile.PopulatingButtons);
		}

		private void WorkoutClicked(object sender, EventArgs e)
		{
			NavigateFragmentType(sender, typeof(WorkoutFragment), SoundFile.LoadExerciseSystem);
		}

		private void DailyGiftClicked(object sender, EventArgs e)
		{
			NavigatePopup(sender, typeof(DailyGiftView), SoundFile.PopulatingButtons);
		}

		private void LoginStreakClicked(object sender, EventArgs e)
		{
			NavigatePopup(sender, typeof(LoginStreakView), SoundFile.PopulatingButtons);
		}

		/// <summary>
		/// Opens its popup without checking the place's unlock status.
		/// </summary>
		private async void MonumentClicked(object sender, EventArgs e)
		{
			if (_isNavigating)
			{
				return;
			}

			_isNavigating = true;
			try
			{
				if (_navigation.CurrentPopup is FutureLevelsView)
				{
					return;
				}

				await _navigation.ShowPopup(typeof(FutureLevelsView));
				_soundManager.PlaySound(SoundFile.LoadExerciseSystem);
			}
			finally
			{
				_isNavigating = false;
			}
		}

		private async void NavigatePopup(object button, Type popupType, SoundFile sfx)
		{
			if (_isNavigating)
			{
				return;
			}

			_isNavigating = true;
			try
			{
				// An exact runtime-type match means a tap on a popup that is already open does
				// nothing.
				if ((_navigation.CurrentPopup?.GetType() == popupType))
				{
					return;
				}

				// The sender must be this Button type with an ElementViewModel context, or the
				// cast throws.
				var bindingContext = (ElementViewModel)((WelneRel.Forms.Xaml.Button)button).BindingContext;
				// Any status other than Locked or Unlockable goes on to navigate.
				var status = bindingContext.LookupChildAsString("SystemPlacesStatus");
				if (status == "Locked")
				{
					ShowUnlock(bindingContext);
					return;
				}

				if (status == "Unlockable")
				{
					ShowUnlockPopup();
					return;
				}

				await _navigation.ShowPopup(popupType);
				_soundManager.PlaySound(sfx);
			}
			finally
			{
				_isNavigating = false;
			}
		}

		private async void NavigateFragmentType(object button, Type fragmentType, SoundFile sfx)
		{
			if (_isNavigating)
			{
				return;
			}

			_isNavigating = true;
			try
			{
				var bindingContext = (ElementViewModel)((WelneRel.Forms.Xaml.Button)button).BindingContext;
				var status = bindingContext.LookupChildAsString("SystemPlacesStatus");
				if (status == "Locked")
				{
					ShowUnlock(bindingContext);
					return;
				}

				if (status == "Unlockable")
				{
					ShowUnlockPopup();
					return;
				}

				// The sound and the nav bar update wait for the root fragment swap to finish.
				await _navigation.SetRootFragment(fragmentType);
				_navigation.MainPage.UnHighlightNavBar();
				_soundManager.PlaySound(sfx);
			}
			finally
			{
				_isNavigating = false;
			}
		}

		private void ShowUnlock(ElementViewModel bindingContext)
		{
			_unlock.BindingContext = bindingContext;
			_unlock.ShowNotification();
		}

		/// <summary>
		/// Callers do not await this, so their finally clears _isNavigating before the popup is
		/// shown.
		/// </summary>
		private async void ShowUnlockPopup()
		{
			if (_navigation.CurrentPopup?.GetType() == typeof(PlacesUnlockPopupView))
			{
				return;
			}

			await _navigation.ShowPopup<PlacesUnlockPopupView>();
		}

		/// <summary>
		/// Reaches the places as PlaceView siblings of _gear. Does nothing if that parent is not a
		/// Layout&lt;View&gt;.
		/// </summary>
		public void SetAnimatedElementsVisibility(bool isVisible)
		{
			var grid = _gear.Parent as Layout<View>;

			if(grid != null)
			{
				foreach (var view in grid.Children.OfType<PlaceView>())
				{
					view.SetAnimatedElementsVisibility(isVisible);
				}
			}
		}

		public void HideNotification()
		{
			_unlock.HideNotification();
		}
    }
}
