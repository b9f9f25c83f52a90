/*
 * Shows an olive page with an ItemsView. The view gets the nine strings "Item 1" to "Item 9" and
 * builds a white-bordered label for each through its template.
 */
using System.Linq;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;

namespace WelneRel.Forms
{
	/// <summary>
	/// Nine items repeated by an ItemsView into a grid of three columns.
	/// </summary>
	public class ItemsViewPage : ContentPage
	{
		public ItemsViewPage()
		{
			Title = "ItemsView";
			BackgroundColor = Color.Olive;

			Content = new ItemsView
			{
				Columns = 3,
				Margin = 20,
				ItemsSource = Enumerable.Range(1, 9).Select(i => "Item " + i).ToList(),
				ItemTemplate = new DataTemplate(() =>
				{
					var label = new Label { TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
					// The path "." binds the label's text to the item itself, here its string.
					label.SetBinding(Label.TextProperty, ".");
					return new Border { BorderColor = Color.White, BorderWidth = 2, BorderRadius = 6, HeightRequest = 60, Children = { label } };
				})
			};
		}
	}
}
