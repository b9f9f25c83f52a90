/*
 * When the grid gets a parent, it shows a spinner, builds a NumberPickerView inside Task.Run,
 * inserts the picker into its children, hides the spinner and then calls ShowNumbers. After that,
 * each change to the picker's CurrentNumber is written to the shared GameViewModel as
 * "_PlayerNumber", and _next is enabled and restyled.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class SelectNumberFragment : Grid
	{
	    private NumberPickerView _numberPickerView;
	    private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		protected readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

	    public SelectNumberFragment ()
		{
			InitializeComponent ();
		}

        protected override async void OnParentSet()
        {
            base.OnParentSet();
            // Parent becomes null on removal, so setup runs only on attachment, and each new
            // attachment builds and inserts another picker.
            if (Parent != null)
            {
                await _navigation.ShowSpinner();
                await Task.Run(() =>
                {
                    _numberPickerView = new NumberPickerView();
                    _numberPickerView.Effects.Add(Effect.Resolve("WelneRel.NotClippedEffect"));
                    _numberPickerView.PropertyChanged += NumberPickerView_PropertyChanged;
                });
                
                // Index 0 makes the picker the first child, so the other children are drawn over
                // it.
                Children.Insert(0, _numberPickerView);
                await _navigation.HideSpinner();
                _numberPickerView.ShowNumbers();
            }
        }

        private void NumberPickerView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentNumber")
            {
                SetNewNumber(_numberPickerView.CurrentNumber);
            }
        }

        private void SetNewNumber(int? newNumber)
        {
            if (newNumber.HasValue)
            {
                // A null number is ignored above; a negative one is stored as 0, so -3 becomes 0.
                _gameViewModel.SetParameter("_PlayerNumber", newNumber < 0 ? 0 : newNumber, false);
                UnlockNextButton();
            }
        }

        private void UnlockNextButton()
        {
            // This check makes the style lookup and assignment happen only on the first number
            // chosen.
            if (!_next.IsEnabled)
            {
                _next.IsEnabled = true;
                _next.Style = Application.Current.Resources["activePlayerCreationButton"] as Style;
            }
        }
	}
}
