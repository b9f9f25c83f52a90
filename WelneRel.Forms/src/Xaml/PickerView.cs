using System.Collections;
using System.Linq;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A picker over game elements: ItemsSource takes the elements, and the picker lists and
	/// selects their ids, so SelectedItem is the chosen element's id.
	/// </summary>
	public class PickerView : Picker
	{
		public static new readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(PickerView), null, propertyChanged: OnItemsSourceChanged);

		public new IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		/// <summary>
		/// Selects the item with the given id; an unknown or null id clears the selection.
		/// </summary>
		public void SetSelected(string id)
		{
			SelectedIndex = id == null ? -1 : Items.IndexOf(id);
		}

		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var picker = (PickerView)bindable;
			var selected = picker.SelectedItem as string;
			picker.Items.Clear();
			foreach (var item in ((IEnumerable)newValue)?.Cast<object>() ?? Enumerable.Empty<object>())
				picker.Items.Add((item as ElementViewModel)?.Id ?? item.ToString());
			picker.SetSelected(selected);
		}
	}
}
