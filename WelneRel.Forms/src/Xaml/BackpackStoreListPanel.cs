/*
 * Shows one item of the backpack store as a single reusable row. The first data context builds the
 * row, and later contexts only rebind it. The row holds the icon and a juice-coloured buy button
 * with the cost. The button's command comes from an ActionExtension, not from event handlers.
 */
using Xamarin.Forms;
using WelneRel.Forms.Views;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A row of the backpack's store: the item's picture, name and description, and the button
	/// that buys it for its juice cost.
	/// </summary>
	public class BackpackStoreListPanel : Panel
	{
		/// <summary>
		/// The changed callback builds the row or rebinds it, so a new item only needs a new value
		/// here.
		/// </summary>
		public static readonly BindableProperty BackpackStoreItemDataContextProperty = BindableProperty.Create(nameof(BackpackStoreItemDataContext), typeof(object), typeof(BackpackStoreListPanel), null, propertyChanged: OnDataContextChanged);

		public object BackpackStoreItemDataContext
		{
			get { return GetValue(BackpackStoreItemDataContextProperty); }
			set { SetValue(BackpackStoreItemDataContextProperty, value); }
		}

		private static void OnDataContextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var panel = (BackpackStoreListPanel)bindable;
			// CreateRow is static because the row needs nothing from the panel itself.
			if (panel.Children.Count == 0)
				panel.Children.Add(CreateRow());
			// Every binding in the row resolves against this item.
			panel.Children[0].BindingContext = newValue;
		}

		private static View CreateRow()
		{
			var image = BackpackRows.Icon();

			var cost = new Label { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center, FontSize = BackpackRows.Scale(14) };
			// The label shows the Value of the element named "This.Cost", relative to the row's
			// item.
			BackpackRows.Bind(cost, Label.TextProperty, new ElementExtension { Path = "Value", Id = "This.Cost" });
			cost.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);

			// The icon is passed as ViewToAnimate, so the button can animate the item's picture.
			var buyButton = new BuyAndUseButton
			{
				ViewToAnimate = image,
				WidthRequest = BackpackRows.Scale(62),
				HeightRequest = BackpackRows.Scale(44),
				StartColor = (Color)Application.Current.Resources["JuiceButtonStart"],
				EndColor = (Color)Application.Current.Resources["JuiceButtonEnd"],
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Children =
				{
					new StackLayout
					{
						// The juice icon and the cost sit side by side, centred in the button.
						Orientation = StackOrientation.Horizontal,
						Spacing = BackpackRows.Scale(3),
						VerticalOptions = LayoutOptions.Center,
						HorizontalOptions = LayoutOptions.Center,
						Children = { new Image { Source = "JuiceIcon.png", WidthRequest = BackpackRows.Scale(15), HorizontalOptions = LayoutOptions.End }, cost }
					}
				}
			};
			buyButton.SetValue(Button.ElementIdProperty, "Backpack-BuyAndUse");
			buyButton.SetValue(Border.BorderRadiusProperty, BackpackRows.Scale(8));
			buyButton.SetValue(Button.PlaySoundProperty, SoundFile.UseItem);
			// Built in code, the command gets its target from GetCommand with the button, because
			// no markup service provider supplies one.
			buyButton.SetValue(Button.CommandProperty, new ActionExtension { Id = "This.Buy" }.GetCommand(buyButton));

			// The buy button goes into the row's third column.
			return BackpackRows.Row(image, buyButton);
		}
	}
}
