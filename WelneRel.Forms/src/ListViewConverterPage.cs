/*
 * Lists four names, each row being a horizontal pair of labels: a 30-wide index label, then the
 * name.
 */
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// A list whose rows number themselves through the index converter.
	/// </summary>
	public class ListViewConverterPage : ContentPage
	{
		public ListViewConverterPage()
		{
			Title = "IndexConverter";

			var list = new ListView { ItemsSource = new[] { "Alice", "Bob", "Carol", "Dave" } };
			list.ItemTemplate = new DataTemplate(() =>
			{
				var index = new Label { WidthRequest = 30 };
				// Binds the row's item through the app resource "indexConverter" and passes the
				// ListView as the converter parameter, so the converter gets both the item and its
				// list.
				index.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)Application.Current.Resources["indexConverter"], converterParameter: list));
				var name = new Label();
				name.SetBinding(Label.TextProperty, ".");
				return new ViewCell { View = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = 10, Children = { index, name } } };
			});

			Content = list;
		}
	}
}
