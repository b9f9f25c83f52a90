/*
 * Builds a shop screen in code as a Grid with three rows (auto height, a scaled 15-unit gap, then
 * the rest) and two equal columns. The constructor calls InitializeComponent, which places a strip
 * of resource balances in row 0, column 0, a close button in row 0, column 1, and a list of
 * purchase offers spanning both columns of row 2. Every size passes through a scale markup
 * extension, evaluated immediately with a null service provider. The list's item template is a
 * selector named after TemplateType, next to three named cell templates stored in the list's own
 * resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ShopView : Grid
	{
		public ShopView ()
		{
			InitializeComponent ();
		}

		void InitializeComponent ()
		{
			SetValue (Xaml.Navigate.HideBottomNavigationProperty, true);

			RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			// Nothing is placed in this row, so it only acts as a scaled gap between the balances
			// and the offer list.
			RowDefinitions.Add (new RowDefinition {
				Height = ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = new GridLength (15) }).ProvideValue (null)
			});
			RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
			ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });

			// The converter is read once and shared by both balance labels, so the key must be
			// present in the application resources before this view is built.
			var numberConverter = (IValueConverter)Application.Current.Resources ["numberCompactNoOperators"];

			// Resource balances
			var balances = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness (15, 17, 0, 0) }).ProvideValue (null)
			};

			var juiceLabel = new Label {
				TextColor = Color.White,
				FontSize = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 16d }).ProvideValue (null),
				VerticalOptions = LayoutOptions.Center
			};
			// Binds to the Value of the element found under this Id, formatted by the shared
			// converter; the money label below repeats the pattern with another Id.
			var juiceBinding = new Xaml.ElementExtension {
				Path = "Value",
				Converter = numberConverter,
				Id = "Player.Resources.Juice"
			};
			juiceLabel.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>)juiceBinding).ProvideValue (null));
			juiceLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
			balances.Children.Add (juiceLabel);

			balances.Children.Add (new Xaml.Image {
				Source = "JuiceIcon.png",
				VerticalOptions = LayoutOptions.Center
			});

			var moneyLabel = new Label {
				TextColor = Color.White,
				FontSize = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 16d }).ProvideValue (null),
				VerticalOptions = LayoutOptions.Center
			};
			var moneyBinding = new Xaml.ElementExtension {
				Path = "Value",
				Converter = numberConverter,
				Id = "Player.Resources.CheckingAccount"
			};
			moneyLabel.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>)moneyBinding).ProvideValue (null));
			moneyLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
			balances.Children.Add (moneyLabel);

			balances.Children.Add (new Xaml.Image {
				Source = "PlayerMoney.png",
				VerticalOptions = LayoutOptions.Center
			});

			// No row or column is set, so the strip lands in row 0, column 0.
			Children.Add (balances);

			// Close button
			var closePanel = new StackLayout {
				Padding = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness (0, 15, 15, 0) }).ProvideValue (null),
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.End
			};
			// The row is left at its default of 0, so the button sits on the same line as the
			// balances, right-aligned in the second column.
			SetColumn (closePanel, 1);

			var closeButton = new Xaml.Button { BackgroundColor = Color.Transparent };
			var navigate = new Xaml.NavigateExtension {
				Mode = Xaml.NavigationMode.Popup,
				Operation = Xaml.NavigationOperation.Back
			};
			// Tapping runs the navigation command that goes back within popup navigation mode.
			closeButton.SetValue (Xaml.Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)navigate).ProvideValue (null));
			closeButton.SetValue (Xamarin.Forms.Layout.PaddingProperty, ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness (10, 10) }).ProvideValue (null));
			closeButton.SetValue (Xaml.Button.PlaySoundProperty, Xaml.SoundFile.Close);
			closeButton.Children.Add (new Xaml.Image {
				Source = "CloseIcon.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			});
			closePanel.Children.Add (closeButton);

			Children.Add (closePanel);

			// Offers
			_list = new ListView {
				HasUnevenRows = true,
				BackgroundColor = Color.Transparent,
				SeparatorVisibility = SeparatorVisibility.None
			};
			SetRow (_list, 2);
			SetColumnSpan (_list, 2);
			// ItemsSource comes from the binding built by the purchases extension.
			_list.SetBinding (ListView.ItemsSourceProperty, ((IMarkupExtension<BindingBase>)new Xaml.PurchasesExtension ()).ProvideValue (null));
			_list.Resources = new ResourceDictionary {
				{ "JuiceBasic", new DataTemplate (LoadJuiceBasicCell) },
				{ "OneTimeBasic", new DataTemplate (LoadOneTimeBasicCell) },
				{ "SalesBasic", new DataTemplate (LoadSalesBasicCell) }
			};
			_list.ItemTemplate = new Xaml.StatusTemplateSelector { ElementName = "TemplateType" };
			// An empty box of scaled 100-unit height leaves blank space below the last offer.
			_list.Footer = new BoxView {
				HeightRequest = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 100d }).ProvideValue (null)
			};

			Children.Add (_list);
		}
	}
}
