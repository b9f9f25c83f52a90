using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// A list of uneven rows, each cell's view outlined by a border so that its bounds show.
	/// </summary>
	public class ViewCellBounding : ContentPage
	{
		public ViewCellBounding()
		{
			Title = "CellBounds";

			var list = new ListView { HasUnevenRows = true, ItemsSource = new[] { 40, 80, 120, 60 } };
			list.ItemTemplate = new DataTemplate(() =>
			{
				var label = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
				label.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "Height {0}"));
				var border = new Border { BorderColor = Color.Red, BorderWidth = 2, Children = { label } };
				border.SetBinding(HeightRequestProperty, ".");
				return new ViewCell { View = border };
			});

			Content = list;
		}
	}
}
