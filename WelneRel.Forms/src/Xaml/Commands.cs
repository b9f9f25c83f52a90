using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Commands attached to controls: CompleteCommand is what a control's input runs when it is
	/// complete (its screen runs it); ItemSelectedCommand runs for a list's selected item, which
	/// is then unselected.
	/// </summary>
	public static class Commands
	{
		public static readonly BindableProperty CompleteCommandProperty = BindableProperty.CreateAttached("CompleteCommand", typeof(ICommand), typeof(Commands), null);
		public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.CreateAttached("ItemSelectedCommand", typeof(ICommand), typeof(Commands), null, propertyChanged: OnItemSelectedCommandChanged);

		public static ICommand GetCompleteCommand(BindableObject view) => (ICommand)view.GetValue(CompleteCommandProperty);
		public static void SetCompleteCommand(BindableObject view, ICommand value) => view.SetValue(CompleteCommandProperty, value);
		public static ICommand GetItemSelectedCommand(BindableObject view) => (ICommand)view.GetValue(ItemSelectedCommandProperty);
		public static void SetItemSelectedCommand(BindableObject view, ICommand value) => view.SetValue(ItemSelectedCommandProperty, value);

		private static void OnItemSelectedCommandChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is ListView list)
			{
				list.ItemSelected -= OnItemSelected;
				if (newValue != null)
					list.ItemSelected += OnItemSelected;
			}
		}

		/// <summary>
		/// A game command runs in the selected row, so "This" paths name the item.
		/// </summary>
		private static void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var list = (ListView)sender;
			var item = e.SelectedItem;
			if (item == null)
				return;

			var command = GetItemSelectedCommand(list);
			if (command is AsyncCommand game)
			{
				BindableObject row = ((ITemplatedItemsView<Cell>)list).TemplatedItems.FirstOrDefault(c => c.BindingContext == item);
				command = game.GetCommand(row ?? list);
			}

			if (command.CanExecute(item))
				command.Execute(item);
			list.SelectedItem = null;
		}
	}
}
