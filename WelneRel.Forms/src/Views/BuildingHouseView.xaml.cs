/*
 * Xamarin.Forms panel for a building under construction. Speed-up looks up the construction queue
 * view model and shows it in a popup through the navigation service. Collect moves a bound
 * particle view onto the collect button's center and runs its animation. Services come from the
 * container when the view is built.
 */
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BuildingHouseView : Border
	{
        public static readonly BindableProperty ParticleViewProperty =
          BindableProperty.Create(
              propertyName: "CollectParticleView",
              returnType: typeof(ParticleView),
              declaringType: typeof(BuildingHouseView),
              defaultBindingMode: BindingMode.OneWay);

        public ParticleView CollectParticleView
        {
            get { return (ParticleView)GetValue(ParticleViewProperty); }
            set { SetValue(ParticleViewProperty, value); }
        }

        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

        public BuildingHouseView()
        {
            InitializeComponent();
        }

        public async void OnSpeedUpClicked(object sender, System.EventArgs e)
        {
            // The key is looked up as written; the popup receives whatever the lookup returns.
            var speedUpViewModel = _gameViewModel.Resolver.Lookup<QueueViewModel>("NBALife.Player.Queues.ConstructionQueue");
            await _navigation.ShowPopup<SpeedUpPopup>(speedUpViewModel);
        }

        void OnCollectClicked(object sender, System.EventArgs e)
        {
            
            // With no particle view bound, collecting does nothing visible.
            if (CollectParticleView != null)
            {
                var centerPoint = GetCenterForCollectButton();
                CollectParticleView.TranslationX = centerPoint.X;
                CollectParticleView.TranslationY = centerPoint.Y;
                CollectParticleView?.RunAnimation();
            }
        }

        public Point GetCenterForCollectButton()
        {
            // Parent-relative center is the view's offset plus grid margin and padding plus button
            // position plus half its size, e.g. 10+5+5+20+40/2 = 60.
            double centerX = this.X + this._grid.Margin.Left + this._grid.Padding.Left + this._collectButton.X + (this._collectButton.Width / 2);
            double centerY = this.Y + this._grid.Margin.Top + this._grid.Padding.Top + this._collectButton.Y + (this._collectButton.Height / 2);
            return new Point(centerX, centerY);
        }

    }
}
