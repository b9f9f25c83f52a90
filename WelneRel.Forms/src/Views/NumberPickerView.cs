/*
 * Builds a scrolling grid of 100 buttons in 5 columns. Tapping a button writes its number to the
 * CurrentNumber bindable property, and the property's change handler reframes every button. All
 * buttons start with zero opacity, so they stay invisible until ShowNumbers fades them in.
 */
using System.Threading.Tasks;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The jersey numbers 0 to 99 as buttons in a scrolling grid; the tapped one becomes
	/// CurrentNumber and is framed. ShowNumbers fades the buttons in one after another.
	/// </summary>
	public class NumberPickerView : ScrollView
	{
		private const int Count = 100;
		private const int Columns = 5;

		public static readonly BindableProperty CurrentNumberProperty = BindableProperty.Create(nameof(CurrentNumber), typeof(int?), typeof(NumberPickerView), null, propertyChanged: (b, o, n) => ((NumberPickerView)b).Highlight());

		private readonly Xaml.Button[] _buttons = new Xaml.Button[Count];

		public NumberPickerView()
		{
			var grid = new Grid { Padding = new Thickness(ResolutionExtensions.Scale(20)), ColumnSpacing = ResolutionExtensions.Scale(10), RowSpacing = ResolutionExtensions.Scale(10) };
			for (var i = 0; i < Count; i++)
			{
				// The copy is needed because a for loop shares one variable across iterations;
				// without it every Clicked lambda would see 100.
				var number = i;
				var button = _buttons[i] = new Xaml.Button
				{
					Text = number.ToString(),
					FontSize = ResolutionExtensions.Scale(20),
					HeightRequest = ResolutionExtensions.Scale(50),
					BorderRadius = ResolutionExtensions.Scale(6),
					BorderWidth = ResolutionExtensions.Scale(3),
					BackgroundColor = Color.FromRgba(1, 1, 1, 0.2),
					Opacity = 0
				};
				button.Clicked += (s, e) => CurrentNumber = number;
				// Buttons are placed row by row: number 17 goes to column 17 % 5 = 2, row 17 / 5 =
				// 3.
				grid.Children.Add(button, i % Columns, i / Columns);
			}

			Content = grid;
			// Sets the starting frame state; while CurrentNumber is null no index matches, so
			// every border is transparent.
			Highlight();
		}

		public int? CurrentNumber
		{
			get { return (int?)GetValue(CurrentNumberProperty); }
			set { SetValue(CurrentNumberProperty, value); }
		}

		public async void ShowNumbers()
		{
			foreach (var button in _buttons)
			{
				// The fade is not awaited, so fades overlap, each starting about 10 ms after the
				// previous one.
				_ = button.FadeTo(1, 150);
				await Task.Delay(10);
			}
		}

		private void Highlight()
		{
			for (var i = 0; i < Count; i++)
				_buttons[i].BorderColor = i == CurrentNumber ? Color.White : Color.Transparent;
		}
	}
}
