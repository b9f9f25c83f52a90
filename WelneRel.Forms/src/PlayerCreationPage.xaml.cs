/*
 * Hosts the player creation steps in a fragment panel and keeps a progress bar matched to
 * whichever step fragment is current. Each time a child is added to or removed from that panel,
 * the current fragment's type is mapped to a step from 1 to 5. SetProgressBarTo sets the step
 * directly, but a later fragment change can overwrite it. The layout overrides give the base page
 * the named XAML elements.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using WelneRel.Forms.Views;

namespace WelneRel.Forms
{
	public partial class PlayerCreationPage : BasePage
	{
        public PlayerCreationPage()
		{
			// The named elements are assigned by InitializeComponent, so the tap handler and panel
			// events are wired only after it.
			InitializeComponent();

			var tapper = new TapGestureRecognizer();
			tapper.Command = new Command(OnTutorialTapped);
            _tutorialDialog.Tapper.GestureRecognizers.Add(tapper);

			_fragment.ChildAdded += OnFragmentChanged;
			_fragment.ChildRemoved += OnFragmentChanged;
		}

		public void SetProgressBarTo(int step)
		{
			_creationProgressBar.Step = step;
		}

		void OnFragmentChanged(object sender, ElementEventArgs e)
		{
			// The checks run in a fixed order and stop at the first match; for example, a
			// SelectNameFragment sets step 3. Any other fragment type leaves the step unchanged.
			if (_navigation.CurrentFragment is SelectAvatarFragment)
			{
				_creationProgressBar.Step = 1;
				return;
			}

			if (_navigation.CurrentFragment is SelectPositionFragment)
			{
				_creationProgressBar.Step = 2;
				return;
			}

			if (_navigation.CurrentFragment is SelectNameFragment)
			{
				_creationProgressBar.Step = 3;
				return;
			}

			if (_navigation.CurrentFragment is SelectNumberFragment)
			{
				_creationProgressBar.Step = 4;
				return;
			}

			if (_navigation.CurrentFragment is PlayerPreviewFragment)
			{
				_creationProgressBar.Step = 5;
			}
		}

        #region Layout

		public override Xaml.Button BackButton
		{
			get
			{
				// Returns null rather than an element, as BottomNavigation also does.
				return null;
			}
		}

		public override Grid PopupGrid
		{
			get
			{
				return _popupGrid;
			}
		}

		public override BlurView BlurView
		{
			get
			{
				return _blurView;
			}
		}

		public override Grid TopmostPopupGrid
		{
			get
			{
				return _topmostPopupGrid;
			}
		}

		public override BlurView TopmostBlurView
		{
			get
			{
				return _topmostBlurView;
			}
		}

		public override View BottomNavigation
		{
			get
			{
				return null;
			}
		}

		public override Panel Fragment
		{
			get
			{
				return _fragment;
			}
		}

        public override TutorialDialog TutorialDialog
        {
            get
            {
                return _tutorialDialog;
            }
        }

        public override View Spinner
        {
            get
            {
                return _spinner;
            }
        }

        public override SpotlightView Spotlight 
        {
            get
            {
                return _spotlight;
            }
        }

		#endregion
    }
}
