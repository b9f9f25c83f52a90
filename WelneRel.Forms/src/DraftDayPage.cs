/*
 * Runs an intro sequence that alternates video clips with a tutorial dialog, then hands off to
 * player creation. The constructor starts the theme and routes taps on the dialog's tapper to
 * OnTapped, which moves the video view's step forward by one per tap. Most base-page chrome
 * properties return null here; only the fragment, tutorial dialog and spinner return this page's
 * own elements.
 */
namespace WelneRel.Forms
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xaml;
    using Views;
    using WelneRel.Core;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftDayPage : BasePage
    {

        /// <summary>
        /// Resolved during field initialization, before the constructor body runs, so it is ready
        /// for both the constructor and OnTapped.
        /// </summary>
        private ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

        public DraftDayPage()
        {
            InitializeComponent();
            var tapped = new TapGestureRecognizer
            {
                Command = new Command(OnTapped)
            };
            // This tap recognizer is the only caller of OnTapped shown here, so the sequence
            // advances only through taps on the dialog.
            _tutorialDialog.Tapper.GestureRecognizers.Add(tapped);
            _soundManager.PlayTheme(SoundFile.NBALifeTheme);
        }

        // Disable all default visuals
        public override Xaml.Button BackButton
        {
            get { return null; }
        }

        public override Grid PopupGrid
        {
            get { return null; }
        }

        public override BlurView BlurView
        {
            get { return null; }
        }

        public override Grid TopmostPopupGrid
        {
            get { return null; }
        }

        public override BlurView TopmostBlurView
        {
            get { return null; }
        }

        public override View BottomNavigation
        {
            get { return null; }
        }

		public override Panel Fragment
		{
			get { return _fragment; }
		}

		public override TutorialDialog TutorialDialog
		{
			get { return _tutorialDialog; }
		}

        public override View Spinner
        {
            get { return _spinner; }
        }

        public override SpotlightView Spotlight
        {
            get { return null; }
        }
        // end default visuals

        public void OnTapped()
		{
			// Odd steps hide the dialog and switch clips; even steps reshow it. For example, a tap
			// at Vid1 sets Vid2, hides the dialog and loads clip2, and the next tap at Vid2 sets
			// Vid3 and shows the dialog again.
			switch (_videoView.IntroDialogStep)
			{
				case DialogStep.Vid:
					_videoView.IntroDialogStep = DialogStep.Vid1;
					_videoView.ShowDialog();
					break;
				case DialogStep.Vid1:
					_videoView.IntroDialogStep = DialogStep.Vid2;
					TutorialDialog.Hide();
					_videoView.FileSource = VideoFile.clip2;
					break;
				case DialogStep.Vid2:
					_videoView.IntroDialogStep = DialogStep.Vid3;
					_videoView.ShowDialog();
					break;
				case DialogStep.Vid3:
					_videoView.IntroDialogStep = DialogStep.Vid4;
					TutorialDialog.Hide();
					_videoView.FileSource = VideoFile.clip3;
					break;
				case DialogStep.Vid4:
					_videoView.IntroDialogStep = DialogStep.Vid5;
					_videoView.ShowDialog();
					break;
                // Vid5 and any unlisted step reach this branch, which leaves the step unchanged.
                default:
                    _navigation.SetMainPage<PlayerCreationPage>();
                    _navigation.SetRootFragment<SelectAvatarFragment>(null);
                    // Both flags are set to true before the theme is restarted for the next page.
                    _soundManager.HasMusic = true;
                    _soundManager.HasSoundFX = true;
                    _soundManager.PlayTheme(SoundFile.NBALifeTheme);
					break;
			}
		}
	}

}
