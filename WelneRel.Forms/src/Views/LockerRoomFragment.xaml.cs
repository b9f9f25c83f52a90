/*
 * Runs a three-tab locker room screen, where training, schedule and player each have a button and
 * a view. Each click handler colors its own button with the shared Green resource, sets the other
 * two to white, and shows its view in _content. Views are built on first use and kept in fields,
 * so switching back reuses the same instance. When the page gets a parent, a stored setting picks
 * which tab opens first.
 */
using System;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class LockerRoomFragment
    {
        private readonly GameViewModel _gameViewModel = Core.ServiceContainer.Resolve<GameViewModel>();

        /// <summary>
        /// Null until that tab is first opened, then kept for the life of this page.
        /// </summary>
        private TrainingCampsView _trainingCampsView;
        private ScheduleView _scheduleView;
        private PlayerView _playerView;

        public LockerRoomFragment()
        {
            InitializeComponent();

            // Marks schedule as the active tab before OnParentSet picks the real starting tab and
            // recolors all three buttons.
            _scheduleButton.TextColor = (Color)Application.Current.Resources["Green"];
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // A missing setting gives null, and null == 1 is false, so only a value of 1 opens
            // training; anything else falls back to schedule.
            var visible = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.System.LockerRoom.DefaultTab")?.Value.ToInt() == 1;
            if (visible)
            {
                OnTrainingClicked(this, EventArgs.Empty);
            }
            else
            {
                OnScheduleClicked(this, EventArgs.Empty);
            }
        }

        void OnTrainingClicked(object sender, EventArgs e)
        {
            _trainingButton.TextColor = (Color)Application.Current.Resources["Green"];
            _playerButton.TextColor = Color.White;
            _scheduleButton.TextColor = Color.White;

            // Lazy creation keeps the view's state when the user leaves this tab and comes back.
            if (_trainingCampsView == null)
            {
                _trainingCampsView = new TrainingCampsView();
            }
            _content.SetContent(_trainingCampsView);
        }

        void OnScheduleClicked(object sender, EventArgs e)
        {
            _playerButton.TextColor = Color.White;
            _trainingButton.TextColor = Color.White;
            _scheduleButton.TextColor = (Color)Application.Current.Resources["Green"];

            if (_scheduleView == null)
            {
                _scheduleView = new ScheduleView();
            }
            _content.SetContent(_scheduleView);
        }

        void OnPlayerClicked(object sender, EventArgs e)
        {
            _scheduleButton.TextColor = Color.White;
            _trainingButton.TextColor = Color.White;
            _playerButton.TextColor = (Color)Application.Current.Resources["Green"];

            if (_playerView == null)
            {
                _playerView = new PlayerView();
            }
            _content.SetContent(_playerView);
        }
    }
}
