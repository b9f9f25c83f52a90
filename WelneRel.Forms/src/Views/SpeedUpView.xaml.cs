/*
 * Shows speed-up options for a queue. It sets up two item templates on its list, shows grey or
 * white money and juice icons, and hands a bound QueueViewModel to the shared GameViewModel under
 * "_Queue", clearing it when the view is detached. The public flags only take effect when the
 * binding context or parent changes.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class SpeedUpView : StackLayout
	{
		bool _running;

		readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public bool ShowGreyIcons { get; set; }
		public bool NonTintedStopWatch { get; set; }
		public bool PurpleUseButton { get; set; }

		public SpeedUpView()
		{
			ShowGreyIcons = false;

			InitializeComponent();
			// `_list` exists only after InitializeComponent, so both templates must be set after
			// it.
			_list.Resources["Use"] = new DataTemplate(LoadDataTemplate);
			_list.Resources["BuyAndUse"] = CreateItemTemplate();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			QueueViewModel boundQueue = BindingContext as QueueViewModel;

            // Toggle grey icons if necessary
            _whiteMoney.IsVisible = _whiteJuice.IsVisible = !ShowGreyIcons;
            // Runs on every binding change, even when the context is not a QueueViewModel.
            _greyMoney.IsVisible = _greyJuice.IsVisible = ShowGreyIcons;

			if(boundQueue != null)
			{
				_gameViewModel.SetParameterToElement("_Queue", boundQueue);
			}
		}

		protected override void OnParentSet()
		{
			base.OnParentSet();

			// A null Parent means the view was removed, so the queue parameter is cleared.
			if(Parent == null)
			{
				_gameViewModel.ClearParameter("_Queue");
			}

			// Only switches to the untinted stopwatch; when false, the XAML visibility is left as
			// it is.
			if(NonTintedStopWatch)
			{
				_normalStopWatch.IsVisible = true;
				_tintedStopWatch.IsVisible = false;
			}

			if(PurpleUseButton)
			{
				Resources["SpeedUpUseBorderColor"] = Resources["SpeedUpUseTextColor"] = Application.Current.Resources["DarkPurple"];
			}
		}
	}
}
