/*
 * Builds a scrolling demo of Border and Xaml.Button settings on a grey page. Four Border samples
 * each wrap a centred white label, followed by three buttons with solid, gradient and disabled
 * looks.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// Borders with a colour, radius, gradient and cut corners, and buttons built on them.
	/// </summary>
	public class BordersPage : ContentPage
	{
		public BordersPage()
		{
			Title = "Buttons & Borders";
			BackgroundColor = Color.Gray;

			var stack = new StackLayout { Padding = 20, Spacing = 10 };
			stack.Children.Add(Sample("Border", new Border { BorderColor = Color.White, BorderWidth = 2 }));
			stack.Children.Add(Sample("Rounded", new Border { BorderColor = Color.White, BorderWidth = 2, BorderRadius = 10, BackgroundColor = Color.Teal }));
			// This sample sets no BorderColor or BorderWidth, so its look comes from the
			// StartColor to EndColor fill at Angle -55 and the radius.
			stack.Children.Add(Sample("Gradient", new Border { BorderRadius = 10, StartColor = Color.Orange, EndColor = Color.Purple, Angle = -55 }));
			stack.Children.Add(Sample("Top corners", new Border { BorderRadius = 10, BackgroundColor = Color.Teal, Corners = Corners.TopLeft | Corners.TopRight }));
			stack.Children.Add(new Xaml.Button { Text = "Button", HeightRequest = 50, BorderRadius = 8, BackgroundColor = Color.Teal });
			stack.Children.Add(new Xaml.Button { Text = "Gradient button", HeightRequest = 50, BorderRadius = 8, StartColor = Color.Orange, EndColor = Color.Purple, Angle = 240 });
			// It has the same settings as the first button apart from IsEnabled, so the two show
			// the enabled and disabled looks side by side.
			stack.Children.Add(new Xaml.Button { Text = "Disabled button", HeightRequest = 50, BorderRadius = 8, BackgroundColor = Color.Teal, IsEnabled = false });

			// The ScrollView lets the seven rows scroll when they are taller than the page.
			Content = new ScrollView { Content = stack };
		}

		/// <summary>
		/// Sets each border to 50 high, the same height the buttons request. It returns the same
		/// border it was given, so a call can be added inline.
		/// </summary>
		static Border Sample(string text, Border border)
		{
			border.HeightRequest = 50;
			border.Children.Add(new Label { Text = text, TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center });
			return border;
		}
	}
}
