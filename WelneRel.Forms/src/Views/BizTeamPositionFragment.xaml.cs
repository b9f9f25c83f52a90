/*
 * Builds a deals contacts page in code. It sets the header theme, a back button whose command
 * comes from a back-navigation extension, and a scrolling stack of four contact sections. Each
 * section binds a titled items view to a list whose id is the constant prefix plus the section
 * name. Helpers evaluate markup extensions directly, passing a value-target provider that lists
 * the target and its ancestors.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Image = WelneRel.Forms.Xaml.Image;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamPositionFragment : MaskedContentView
    {
		/// <summary>
		/// Prefix for list ids. CreateSection appends "." and the section name.
		/// </summary>
		private const string ContactsList = "DalvaVan.UI.Interfaces.CellPhone.AppList.Deals.ContactsList";

		/// <summary>
		/// titleLabel is overwritten by each section call, so _labelTitle keeps the ForHire
		/// section's label, which is captured right after that call.
		/// </summary>
		private void InitializeComponent()
		{
			SetValue(Theme.TitleProperty, Localize("Deals", true));
			SetValue(Theme.AngleProperty, 0d);
			SetValue(Theme.StartColorProperty, FindResource("DealsHeaderStart"));
			SetValue(Theme.EndColorProperty, FindResource("DealsHeaderEnd"));
			SetValue(Theme.TutorialIdProperty, "Tutorial-Deals-Contacts");
			StyleId = "DealsBizTeam";

			var backButton = new Xaml.Button();
			var backArrow = new Xaml.Image();
			var navigateBack = new NavigateExtension { Operation = NavigationOperation.Back };
			backButton.SetValue(Xaml.Button.CommandProperty,
				((Xamarin.Forms.Xaml.IMarkupExtension<ICommand>)navigateBack).ProvideValue(ValueTarget(Xaml.Button.CommandProperty, backButton, this)));
			backButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
			backButton.SetValue(VisualElement.WidthRequestProperty, Scale(44));
			backArrow.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("BackArrow.png"));
			backArrow.SetValue(View.MarginProperty, ScaleThickness(new Thickness(10, 10)));
			backButton.Children.Add(backArrow);
			SetValue(Theme.LeftViewProperty, backButton);

			var scroll = new ScrollView();
			scroll.Padding = ScaleThickness(new Thickness(0, 10, 0, 0));

			var stack = new StackLayout { Spacing = 0 };
			_stack = stack;

			Label titleLabel;
			stack.Children.Add(CreateSection("Current", "Current", new Thickness(15, 0, 15, 0), LoadCurrentContact, stack, scroll, out titleLabel));
			stack.Children.Add(CreateSection("ForHire", "ForHire", new Thickness(15, 0, 15, 25), LoadForHireContact, stack, scroll, out titleLabel));
			_labelTitle = titleLabel;
			stack.Children.Add(CreateSection("Locked", "Locked", new Thickness(15, 0, 15, 0), LoadLockedContact, stack, scroll, out titleLabel));
			stack.Children.Add(CreateSection("Former", "Former", new Thickness(15, 0, 15, 0), LoadFormerContact, stack, scroll, out titleLabel));

			var spacer = new BoxView();
			spacer.SetValue(VisualElement.HeightRequestProperty, Scale(100));
			stack.Children.Add(spacer);

			scroll.Content = stack;
			SetValue(ContentView.ContentProperty, scroll);
		}

		private StackLayout CreateSection(string listName, string title, Thickness padding, Func<object> loadItem, StackLayout stack, ScrollView scroll, out Label titleLabel)
		{
			// For example, "Former" yields the prefix followed by ".Former".
			string listId = ContactsList + "." + listName;

			var section = new StackLayout();
			var visibility = new ElementExtension
			{
				Path = "Elements.Count",
				Converter = (IValueConverter)FindResource("notEquals"),
				ConverterParameter = "0",
				Id = listId
			};
			// The section's visibility follows the list's Elements.Count through the "notEquals"
			// converter with parameter "0".
			section.SetBinding(VisualElement.IsVisibleProperty,
				((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)visibility).ProvideValue(ValueTarget(VisualElement.IsVisibleProperty, section, stack, scroll, this)));
			section.SetValue(StackLayout.SpacingProperty, Scale(5));
			section.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(padding));

			titleLabel = new Label();
			titleLabel.SetValue(Label.TextProperty, Localize(title, false));
			titleLabel.SetValue(View.MarginProperty, ScaleThickness(new Thickness(5, 0, 0, 0)));
			titleLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			titleLabel.SetValue(Label.FontSizeProperty, Scale(14));
			titleLabel.TextColor = (Color)FindResource("DarkGrayText");
			section.Children.Add(titleLabel);

			var items = new Xaml.ItemsView();
			var itemsSource = new ElementExtension { Path = "Elements", Id = listId };
			// The target and its parents are passed innermost first, ending with this page.
			items.SetBinding(Xaml.ItemsView.ItemsSourceProperty,
				((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)itemsSource).ProvideValue(ValueTarget(Xaml.ItemsView.ItemsSourceProperty, items, section, stack, scroll, this)));
			// Each item view is created by loadItem through the DataTemplate.
			items.SetValue(Xaml.ItemsView.ItemTemplateProperty, new DataTemplate(loadItem));
			items.SetValue(ContentView.ContentProperty, new StackLayout { Spacing = 0 });
			section.Children.Add(items);

			return section;
		}

		private static string Localize(string id, bool toUpper)
		{
			var localize = new LocalizeExtension { Id = id };
			if (toUpper)
				localize.ToUpper = true;
			return ((Xamarin.Forms.Xaml.IMarkupExtension<string>)localize).ProvideValue(null);
		}

		private static double Scale(double value)
		{
			return ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThickness(Thickness value)
		{
			return ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
		}

		private object FindResource(string key)
		{
			object value;
			// Local resources take precedence. Otherwise the application dictionary is indexed.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			return Application.Current.Resources[key];
		}

		private static IServiceProvider ValueTarget(object property, params object[] objectAndParents)
		{
			var services = new XamlServiceProvider();
			// Only IProvideValueTarget is registered.
			services.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, property));
			return services;
		}
	}
}
