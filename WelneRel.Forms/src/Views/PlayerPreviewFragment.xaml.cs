using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class PlayerPreviewFragment : Grid
    {
        private const string CreatePlayerId = "Game.Systems.PlayerCreation.CreatePlayer";
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

        public PlayerPreviewFragment()
        {
            InitializeComponent();
        }

        protected override async void OnParentSet()
        {
            base.OnParentSet();
            // Reached through the creation steps, the choices are still in the parameters and are
            // saved here, which also moves the load screen to AvatarDone. Resumed at AvatarDone,
            // they are already saved and the preview only shows them.
            if (Parent == null || _gameViewModel.GetParameter("_PlayerName") == null)
            {
                return;
            }

            var action = _gameViewModel.Resolver.Lookup<ActionViewModel>(CreatePlayerId);
            if (action == null)
            {
                _gameViewModel.Messenger.Publish(new ErrorMessage { Reason = new Reason(string.Format("Action at path {0} not found!", CreatePlayerId)) });
                return;
            }

            await _navigation.ShowSpinner();
            try
            {
                // A failed action publishes its own error, and the preview then shows the old
                // values.
                await action.Execute();
            }
            finally
            {
                await _navigation.HideSpinner();
            }
        }
    }
}
