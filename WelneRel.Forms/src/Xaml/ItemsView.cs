using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A repeater: one view per item of ItemsSource, made from ItemTemplate (or the template a
	/// DataTemplateSelector picks) with the item as binding context, placed into Content (a
	/// StackLayout unless set). With Columns the items fill a grid row by row, at most Rows rows.
	/// </summary>
	public class ItemsView : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView), null, propertyChanged: OnItemsSourceChanged);
		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView), null, propertyChanged: OnChanged);
		public static readonly BindableProperty ColumnsProperty = BindableProperty.Create(nameof(Columns), typeof(int), typeof(ItemsView), 0, propertyChanged: OnChanged);
		public static readonly BindableProperty RowsProperty = BindableProperty.Create(nameof(Rows), typeof(int), typeof(ItemsView), 0, propertyChanged: OnChanged);

		public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
		public int Columns { get { return (int)GetValue(ColumnsProperty); } set { SetValue(ColumnsProperty, value); } }
		public int Rows { get { return (int)GetValue(RowsProperty); } set { SetValue(RowsProperty, value); } }

		/// <summary>
		/// Raised after the views were made for the items, for an owner that lays them out itself.
		/// </summary>
		public event EventHandler Built;

		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (ItemsView)bindable;
			if (oldValue is INotifyCollectionChanged oldItems)
				oldItems.CollectionChanged -= view.OnCollectionChanged;
			if (newValue is INotifyCollectionChanged newItems)
				newItems.CollectionChanged += view.OnCollectionChanged;
			view.Build();
		}

		private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ItemsView)bindable).Build();
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			// A panel given as Content (in XAML, after the items and template) holds the items.
			if (propertyName == ContentProperty.PropertyName)
				Build();
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(Build);
		}

		/// <summary>
		/// Makes the views again, e.g. after the items' filter changed.
		/// </summary>
		public void Refresh()
		{
			Build();
		}

		private void Build()
		{
			if (Columns > 0 && !(Content is Grid))
				Content = new Grid { RowSpacing = 0, ColumnSpacing = 0 };

			var layout = Content as Layout<View>;
			if (layout == null)
				Content = layout = new StackLayout { Spacing = 0 };

			layout.Children.Clear();
			if (ItemsSource == null || ItemTemplate == null)
				return;

			var items = ItemsSource.Cast<object>();
			if (Columns > 0 && Rows > 0)
				items = items.Take(Columns * Rows);

			var index = 0;
			foreach (var item in items)
			{
				var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
				var content = template?.CreateContent();
				var view = content as View ?? (content as ViewCell)?.View;
				if (view == null)
					continue;

				view.BindingContext = item;
				if (Columns > 0)
				{
					Grid.SetColumn(view, index % Columns);
					Grid.SetRow(view, index / Columns);
				}

				layout.Children.Add(view);
				index++;
			}
			Built?.Invoke(this, EventArgs.Empty);
		}
	}
}
