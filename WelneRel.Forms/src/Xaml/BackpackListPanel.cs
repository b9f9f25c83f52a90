/*
 * Shows one backpack item as a single reusable row. The first data context builds the row, and
 * every later context only rebinds it. The row holds the icon, a use button with two stacked
 * captions, and the count. The button's click and animation-finished events go to the nearest
 * BackpackView above the panel, looked up when each event fires.
 */
using WelneRel.Forms.Views;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A row of the backpack's own items: the item's picture, name and description, and the use
	/// button (Open for boxes, none for speed-ups) over the count owned. The button reports to the
	/// BackpackView that shows the row.
	/// </summary>
	public class BackpackListPanel : Panel
	{
		public enum ListAction
		{
			Use
		}

		public static readonly BindableProperty BackpackItemDataContextProperty = BindableProperty.Create(nameof(BackpackItemDataContext), typeof(object), typeof(BackpackListPanel), null, propertyChanged: OnDataContextChanged);
		public static readonly BindableProperty SecondaryActionProperty = BindableProperty.Create(nameof(SecondaryAction), typeof(ListAction), typeof(BackpackListPanel), ListAction.Use);

		public object BackpackItemDataContext
		{
			get { return GetValue(BackpackItemDataContextProperty); }
			set { SetValue(BackpackItemDataContextProperty, value); }
		}

		public ListAction SecondaryAction
		{
			get { return (ListAction)GetValue(SecondaryActionProperty); }
			set { SetValue(SecondaryActionProperty, value); }
		}

		private static void OnDataContextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var panel = (BackpackListPanel)bindable;
			// The row is built on the first change only, so each panel creates it once and reuses
			// it for every item.
			if (panel.Children.Count == 0)
				panel.Children.Add(panel.CreateRow());
			// The row's ElementExtension bindings resolve against this context, so a new item
			// refreshes every field.
			panel.Children[0].BindingContext = newValue;
		}

		private View CreateRow()
		{
			var image = BackpackRows.Icon();

			// Both captions are stacked inside the button. ActionLabel binds each one's visibility
			// through its named converter against "Boxes" on the parent Id.
			var useLabel = BackpackRows.ActionLabel("Use", "notEquals");
			var openLabel = BackpackRows.ActionLabel("Open", "equals");

			var useButton = new BuyAndUseButton
			{
				ViewToAnimate = image,
				WidthRequest = BackpackRows.Scale(60),
				HeightRequest = BackpackRows.Scale(44),
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Children = { useLabel, openLabel }
			};
			// The button's use count follows the item's Value, the same value the count label
			// shows.
			BackpackRows.Bind(useButton, BuyAndUseButton.ItemsToUseCountProperty, new ElementExtension { Path = "Value" });
			// Visibility compares the parent Id with "SpeedUps" through the notEquals converter.
			BackpackRows.Bind(useButton, IsVisibleProperty, new ElementExtension { Path = "Id", Converter = (IValueConverter)Application.Current.Resources["notEquals"], ConverterParameter = "SpeedUps", Id = "Parent" });
			useButton.SetValue(Button.ElementIdProperty, "Backpack-Use");
			useButton.SetValue(Border.BorderRadiusProperty, BackpackRows.Scale(8));
			useButton.SetValue(Border.BorderColorProperty, Color.White);
			useButton.SetValue(Border.BorderWidthProperty, BackpackRows.Scale(4));
			useButton.SetValue(Button.PlaySoundProperty, SoundFile.UseItem);
			// The BackpackView is found when the event fires, so reparenting the row is harmless.
			// Without one, the event is dropped.
			useButton.Clicked += (sender, e) => FindBackpack()?.OnUseClicked(sender, e);
			useButton.OnAnimationFinished += (sender, e) => FindBackpack()?.UseButton_AnimationFinished(sender, e);

			// The count label sits under the button in the actions stack.
			var count = new Label { FontSize = BackpackRows.Scale(10), HorizontalOptions = LayoutOptions.Center };
			BackpackRows.Bind(count, Label.TextProperty, new ElementExtension { Path = "Value" });
			count.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

			var actions = new StackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Spacing = BackpackRows.Scale(2),
				Children = { useButton, count }
			};
			// The actions stack goes into the row's third column.
			return BackpackRows.Row(image, actions);
		}

		private BackpackView FindBackpack()
		{
			Element element = this;
			// Walks Parent links and stops at the first BackpackView or at the root.
			while (element != null && !(element is BackpackView))
				element = element.Parent;
			// The cast of null is allowed, so the result is null when no BackpackView encloses the
			// panel.
			return (BackpackView)element;
		}
	}
}
