/*
 * Builds a grid with one column per step, a progress line across all columns, and one pin per
 * column. Step is 1-based. Update sets the pin states and the line's fill, and it runs at
 * construction and on each Step change.
 */
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The five player-creation steps as pins on a line: steps before Step are full, Step is
	/// active with its number and caption, later ones are empty.
	/// </summary>
	public class NewPlayerProgressBar : Grid
	{
		/// <summary>
		/// The length of this array sets the column count, the pin count and the line's Maximum.
		/// </summary>
		private static readonly string[] StepIds = { "Avatar", "Position", "Name", "Number", "Preview" };

		public static readonly BindableProperty StepProperty = BindableProperty.Create(nameof(Step), typeof(int), typeof(NewPlayerProgressBar), 0, propertyChanged: OnStepChanged);

		private readonly ProgressBar _line;
		private readonly ProgressBarPinView[] _pins = new ProgressBarPinView[StepIds.Length];

		public NewPlayerProgressBar()
		{
			ColumnSpacing = 0;
			VerticalOptions = LayoutOptions.Center;
			WidthRequest = ResolutionExtensions.Scale(300);

			// Maximum is 4 for five steps, so the value counts the gaps between pins.
			_line = new ProgressBar
			{
				Maximum = StepIds.Length - 1,
				HeightRequest = ResolutionExtensions.Scale(4),
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = (Color)Application.Current.Resources["WhiteOpacity30"],
				BarColor = (Color)Application.Current.Resources["GreenGradient"],
				Margin = new Thickness(ResolutionExtensions.Scale(30), 0)
			};
			// Added before the pins so it draws behind them and spans every column.
			Children.Add(_line, 0, StepIds.Length, 0, 1);

			for (var i = 0; i < StepIds.Length; i++)
			{
				ColumnDefinitions.Add(new ColumnDefinition());
				// Pin numbers start at 1 to match Step.
				_pins[i] = new ProgressBarPinView { StepNumber = i + 1, StepInfo = StepIds[i].Localize().ToUpper() };
				Children.Add(_pins[i], i, 0);
			}

			Update();
		}

		public int Step
		{
			get { return (int)GetValue(StepProperty); }
			set { SetValue(StepProperty, value); }
		}

		private static void OnStepChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((NewPlayerProgressBar)bindable).Update();
		}

		private void Update()
		{
			for (var i = 0; i < _pins.Length; i++)
				_pins[i].State = i + 1 < Step ? PinState.Full : i + 1 == Step ? PinState.Active : PinState.Empty;

			// Step 3 gives value 2 of 4, which reaches pin 3; Step 0 is clamped to 0.
			_line.Value = System.Math.Max(0, Step - 1);
		}
	}
}
