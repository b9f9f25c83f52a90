/*
 * Builds in code the content of a card for one closet item: a rounded, bordered panel holding a
 * grid with an icon, an uppercased name, a type swatch and label, a status area, a divider, a
 * benefits header button, a benefits list and an equipped badge. Each binding comes from an
 * ElementExtension run through ProvideBinding, which hands the extension the target element
 * followed by its containers up to this view. Sizes, margins and row heights pass through the
 * Scaled helpers, and text passes through Localized. Colors and converters come from FindResource,
 * which checks this view's own dictionary before the application's.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ClosetDetailsView : Border
	{
		public ClosetDetailsView ()
		{
			InitializeComponent ();
		}

		private void InitializeComponent ()
		{
			// The two converters differ only in IsEndColorConverter; they supply the two gradient
			// colors of the type swatch below.
			var equipmentColorConverter = new EquipmentColorConverter ();
			var equipmentEndColorConverter = new EquipmentColorConverter { IsEndColorConverter = true };
			// The local dictionary is created and filled before any FindResource call.
			// FindResource looks here first, so later lookups see these two converters.
			Resources = new ResourceDictionary ();
			Resources.Add ("equipmentColorConverter", equipmentColorConverter);
			Resources.Add ("equipmentEndColorConverter", equipmentEndColorConverter);

			WidthRequest = ScaledDouble (260);
			HeightRequest = ScaledDouble (300);
			HorizontalOptions = LayoutOptions.Center;
			VerticalOptions = LayoutOptions.Center;
			Margin = ScaledThickness (new Thickness (5, 0));
			SetValue (Border.BorderRadiusProperty, ScaledDouble (6));
			BackgroundColor = (Color)FindResource ("Opacity20");
			BorderColor = (Color)FindResource ("WhiteOpacity20");
			SetValue (Border.BorderWidthProperty, ScaledDouble (4));

			var grid = new Grid ();
			grid.RowSpacing = 0;
			grid.Margin = ScaledThickness (new Thickness (0, 10, 0, 0));
			// Seven rows: rows 0 and 1 (50 each) hold the name and type beside the icon, rows 2
			// and 4 are 1-unit gaps, row 3 holds the status, row 5 the benefits header, and the
			// star row 6 gives the list whatever height remains.
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (50)) });
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (50)) });
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (1)) });
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (50)) });
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (1)) });
			grid.RowDefinitions.Add (new RowDefinition { Height = ScaledGridLength (new GridLength (50)) });
			grid.RowDefinitions.Add (new RowDefinition ());
			// Column 0 is a fixed 100 for the icon and badge. Column 1 takes the rest of the
			// width.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaledGridLength (new GridLength (100)) });
			grid.ColumnDefinitions.Add (new ColumnDefinition ());

			// Item icon
			var icon = new WelneRel.Forms.Xaml.Image ();
			// Spanning rows 0 and 1 in column 0 puts the icon level with both the name and the
			// type rows.
			Grid.SetRowSpan (icon, 2);
			icon.SetBinding (Xamarin.Forms.Image.SourceProperty,
				ProvideBinding (new ElementExtension { Path = "Id", Tag = "Icon" }, Xamarin.Forms.Image.SourceProperty, icon, grid, this));
			icon.Margin = ScaledThickness (new Thickness (0, 0, 0, 5));
			grid.Children.Add (icon);

			// Item name
			var nameLabel = new Label ();
			// Column 1 of row 0, aligned to the bottom so the name sits just above the type row.
			Grid.SetColumn (nameLabel, 1);
			nameLabel.SetBinding (Label.TextProperty,
				ProvideBinding (new ElementExtension { Path = "Id", ToUpper = true }, Label.TextProperty, nameLabel, grid, this));
			nameLabel.SetValue (Fonts.FontTypeProperty, FontType.Italic);
			nameLabel.FontSize = ScaledDouble (14);
			nameLabel.VerticalOptions = LayoutOptions.End;
			grid.Children.Add (nameLabel);

			// Item type
			var typeStack = new StackLayout ();
			Grid.SetRow (typeStack, 1);
			Grid.SetColumn (typeStack, 1);
			typeStack.Orientation = StackOrientation.Horizontal;
			typeStack.HorizontalOptions = LayoutOptions.Start;
			typeStack.Spacing = ScaledDouble (3);

			var typeColor = new Border ();
			// The end-color converter feeds StartColor and the plain converter feeds EndColor.
			// Both name "This" as the source and "This.Type.Value" as the trigger.
			typeColor.SetBinding (Border.StartColorProperty,
				ProvideBinding (new ElementExtension { Converter = equipmentEndColorConverter, Trigger = "This.Type.Value", Id = "This" },
					Border.StartColorProperty, typeColor, typeStack, grid, this));
			typeColor.SetBinding (Border.EndColorProperty,
				ProvideBinding (new ElementExtension { Converter = equipmentColorConverter, Trigger = "This.Type.Value", Id = "This" },
					Border.EndColorProperty, typeColor, typeStack, grid, this));
			typeColor.SetValue (Border.AngleProperty, 180d);
			// Before scaling, the radius of 6 is half the 12 side of the swatch.
			typeColor.SetValue (Border.BorderRadiusProperty, ScaledDouble (6));
			typeColor.HeightRequest = ScaledDouble (12);
			typeColor.WidthRequest = ScaledDouble (12);
			typeColor.HorizontalOptions = LayoutOptions.Center;
			typeColor.VerticalOptions = LayoutOptions.Start;
			typeStack.Children.Add (typeColor);

			var typeLabel = new Label ();
			// Binds the Value of "This.Type" with the "GearType" tag, uppercased.
			typeLabel.SetBinding (Label.TextProperty,
				ProvideBinding (new ElementExtension { Path = "Value", Tag = "GearType", ToUpper = true, Id = "This.Type" },
					Label.TextProperty, typeLabel, typeStack, grid, this));
			typeLabel.SetValue (Fonts.FontTypeProperty, FontType.Bold);
			typeLabel.FontSize = ScaledDouble (10);
			typeStack.Children.Add (typeLabel);
			grid.Children.Add (typeStack);

			// Status, shown with the template matching its value
			var statusView = new TemplateView ();
			var statusTemplates = new ResourceDictionary ();
			// The keys must equal the possible status values exactly. The TemplateName bound below
			// is the Status value, so a value with no matching key has no template in this
			// dictionary.
			statusTemplates.Add ("Done", new DataTemplate (LoadDoneTemplate));
			statusTemplates.Add ("Delivering", new DataTemplate (LoadDeliveringTemplate));
			statusTemplates.Add ("Ready", new DataTemplate (LoadReadyTemplate));
			statusTemplates.Add ("Deconstructing", new DataTemplate (LoadDeconstructingTemplate));
			statusTemplates.Add ("Deconstructed", new DataTemplate (LoadDeconstructedTemplate));
			statusTemplates.Add ("Upgrading", new DataTemplate (LoadUpgradingTemplate));
			statusTemplates.Add ("Upgraded", new DataTemplate (LoadUpgradedTemplate));
			// Row 3 spanning both columns, so the status uses the full card width.
			Grid.SetRow (statusView, 3);
			Grid.SetColumnSpan (statusView, 2);
			statusView.Margin = ScaledThickness (new Thickness (0, 0, 0, 5));
			statusView.SetBinding (TemplateView.TemplateNameProperty,
				ProvideBinding (new ElementExtension { Path = "Value", Id = "This.Status" }, TemplateView.TemplateNameProperty, statusView, grid, this));
			statusView.Resources = statusTemplates;
			grid.Children.Add (statusView);

			// Divider
			var divider = new BoxView ();
			// The divider sits in the 1-unit row 4, centered, inset 10 on each side, in the same
			// color as the card border.
			Grid.SetRow (divider, 4);
			Grid.SetColumnSpan (divider, 2);
			divider.HeightRequest = ScaledDouble (1);
			divider.BackgroundColor = (Color)FindResource ("WhiteOpacity20");
			divider.Margin = ScaledThickness (new Thickness (10, 0));
			divider.VerticalOptions = LayoutOptions.Center;
			grid.Children.Add (divider);

			// Benefits header
			var benefitsButton = new WelneRel.Forms.Xaml.Button ();
			// The button fills row 5 and holds a left-inset label and a right-aligned arrow as
			// children. OnBenefitsClicked runs on each click.
			Grid.SetRow (benefitsButton, 5);
			Grid.SetColumnSpan (benefitsButton, 2);
			benefitsButton.Clicked += OnBenefitsClicked;

			var benefitsLabel = new Label ();
			benefitsLabel.Text = Localized ("Benefits", true);
			benefitsLabel.VerticalTextAlignment = TextAlignment.Center;
			benefitsLabel.SetValue (Fonts.FontTypeProperty, FontType.Bold);
			benefitsLabel.FontSize = ScaledDouble (9);
			benefitsLabel.Margin = ScaledThickness (new Thickness (25, 0, 0, 0));
			benefitsButton.Children.Add (benefitsLabel);

			var arrow = new WelneRel.Forms.Xaml.Image ();
			arrow.Source = "CollapseArrow";
			arrow.VerticalOptions = LayoutOptions.Center;
			arrow.HorizontalOptions = LayoutOptions.End;
			arrow.Margin = ScaledThickness (new Thickness (0, 0, 25, 0));
			benefitsButton.Children.Add (arrow);
			grid.Children.Add (benefitsButton);

			// Benefits list
			var benefitsList = new ListView ();
			Grid.SetRow (benefitsList, 6);
			Grid.SetColumnSpan (benefitsList, 2);
			benefitsList.Margin = ScaledThickness (new Thickness (15, 0));
			benefitsList.SeparatorVisibility = SeparatorVisibility.None;
			benefitsList.RowHeight = ScaledInt (25);
			benefitsList.BackgroundColor = Color.Transparent;
			// Items are the Elements of "This.Benefits", with Filter "Visible" and FilterParameter
			// "1" passed to the extension as strings.
			benefitsList.SetBinding (ListView.ItemsSourceProperty,
				ProvideBinding (new ElementExtension { Path = "Elements", Filter = "Visible", FilterParameter = "1", Id = "This.Benefits" },
					ListView.ItemsSourceProperty, benefitsList, grid, this));
			benefitsList.ItemTemplate = new DataTemplate (LoadBenefitTemplate);
			grid.Children.Add (benefitsList);

			// Equipped badge
			var equippedBadge = new Border ();
			// With no column set, the badge shares column 0 and rows 0–1 with the icon. It is
			// added after the icon, so it is drawn over it.
			Grid.SetRowSpan (equippedBadge, 2);
			// The badge is visible only when the "equals" converter, given the
			// EquipActiveSlotStatus Value and the parameter "1", returns true. "equals" is not in
			// the local dictionary, so FindResource must find it in the application resources.
			equippedBadge.SetBinding (VisualElement.IsVisibleProperty,
				ProvideBinding (new ElementExtension {
					Path = "Value",
					Converter = (IValueConverter)FindResource ("equals"),
					ConverterParameter = "1",
					Trigger = "This.EquipActiveSlotStatus.Value",
					Id = "This.EquipActiveSlotStatus"
				}, VisualElement.IsVisibleProperty, equippedBadge, grid, this));
			// The cast to Color throws if the "GreenGradient" resource holds another type.
			equippedBadge.BackgroundColor = (Color)FindResource ("GreenGradient");
			equippedBadge.SetValue (Border.BorderRadiusProperty, ScaledDouble (4));
			equippedBadge.Padding = ScaledThickness (new Thickness (10, 2));
			equippedBadge.HorizontalOptions = LayoutOptions.Center;
			equippedBadge.VerticalOptions = LayoutOptions.Center;

			var equippedLabel = new Label ();
			equippedLabel.Text = Localized ("Equipped", true);
			equippedLabel.FontSize = ScaledDouble (10);
			equippedLabel.SetValue (Fonts.FontTypeProperty, FontType.Bold);
			equippedBadge.Children.Add (equippedLabel);
			grid.Children.Add (equippedBadge);

			// The grid is the one child of this border, so all the content above appears only once
			// this line runs.
			Children.Add (grid);
		}

		/// <summary>
		/// Looks in this view's Resources first, then in the application's, so a local key hides an
		/// application key of the same name. For example, "equipmentColorConverter" resolves
		/// locally and "Opacity20" from the application. If both lookups miss, it throws
		/// KeyNotFoundException instead of returning null.
		/// </summary>
		private object FindResource (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			throw new KeyNotFoundException ("StaticResource not found for key " + key);
		}

		/// <summary>
		/// targetAndParents must start with the target element, followed by its containers from
		/// innermost outward, e.g. typeColor, typeStack, grid, this. The extension receives them
		/// through IProvideValueTarget while building its BindingBase. The containers are passed
		/// directly because, at the time of the call, the grid has not yet been added to this view.
		/// </summary>
		private static BindingBase ProvideBinding (ElementExtension extension, BindableProperty property, params object[] targetAndParents)
		{
			var services = new XamlServiceProvider ();
			services.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (targetAndParents, property));
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue (services);
		}

		/// <summary>
		/// Each scale helper calls its extension's ProvideValue with a null service provider. The
		/// result therefore depends only on the value passed in, not on any target element.
		/// </summary>
		private static double ScaledDouble (double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue (null);
		}

		private static int ScaledInt (int value)
		{
			return ((IMarkupExtension<int>)new ScaleIntExtension { Value = value }).ProvideValue (null);
		}

		private static Thickness ScaledThickness (Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue (null);
		}

		private static GridLength ScaledGridLength (GridLength value)
		{
			return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue (null);
		}

		/// <summary>
		/// Resolves the localized string for id, uppercased when toUpper is true. The result is
		/// fixed text, not a binding.
		/// </summary>
		private static string Localized (string id, bool toUpper)
		{
			return ((IMarkupExtension<string>)new LocalizeExtension { Id = id, ToUpper = toUpper }).ProvideValue (null);
		}
	}
}
