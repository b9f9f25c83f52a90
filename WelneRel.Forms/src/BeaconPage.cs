/*
 * Builds a maroon page whose grid stacks two 50 by 50 beacon views, each with a white caption
 * label in the row below; only the second beacon gets a start color function and an animation
 * length of 1500.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	public class BeaconPage : ContentPage
	{
		public BeaconPage()
		{
			Title = "Beacon";
			BackgroundColor = Color.Maroon;

			var grid = new Grid();

			var beacon1 = new BeaconView { WidthRequest = 50, HeightRequest = 50 };

			// Grid rows run 0 to 3 in one column, alternating beacon and caption.
			grid.Children.Add(beacon1, 0, 0);

			grid.Children.Add(new Label
				{
					TextColor = Color.White,
					Text = "Simple radial gradient",
					HorizontalOptions = LayoutOptions.Center
				},
				0, 1);

			// The start color runs from (1, 0.4, 0) at v = 0 to (0.6, 0, 0) at v = 1. Blue stays 0
			// throughout.
			var beacon2 = new BeaconView
				{ 
					WidthRequest = 50, HeightRequest = 50,
					StartColorFunction = v => Color.FromRgb(1 - ((1 - 0.6) * v), (1 - 0.6) * (1 - v), 0)
				};
			Animations.SetLength(beacon2, 1500);


			grid.Children.Add(beacon2, 0, 2);

			grid.Children.Add(new Label
				{
					TextColor = Color.White,
					Text = "Animated start color",
					HorizontalOptions = LayoutOptions.Center
				},
				0, 3);;

			Content = grid;
		}

	}
}
