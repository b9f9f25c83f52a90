/*
 * Builds the view's element tree in code. It registers two color converters, then creates seven
 * status templates, each keyed by a status name and given a loader whose parent chain runs
 * template, template resources, template view, grid, view. The grid holds an icon, name, type row
 * with a color dot, the status template view, a separator, a benefits button and an equipped
 * badge. The helpers below scale sizes through markup extensions and build bindings from a
 * target-and-parents chain.
 */
using System;
using System.Collections.Generic;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		#region Methods

		/// <summary>
		/// Each status panel is a named template; the TemplateView picks one by the bound Status
		/// value, so those names must match the status values.
		/// </summary>
		private void InitializeComponent()
		{
			var equipmentColorConverter = new EquipmentColorConverter();
			var equipmentEndColorConverter = new EquipmentColorConverter { IsEndColorConverter = true };
			Resources = new ResourceDictionary();
			Resources.Add("equipmentColorConverter", equipmentColorConverter);
			Resources.Add("equipmentEndColorConverter", equipmentEndColorConverter);

			var grid = new Grid();
			var templateView = new TemplateView();
			var templateResources = new ResourceDictionary();
			templateView.Resources = templateResources;

			var doneTemplate = new DataTemplate();
			((IDataTemplate)doneTemplate).LoadTemplate = new DoneTemplateLoader { parentValues = new object[] { doneTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Done", doneTemplate);

			var deliveringTemplate = new DataTemplate();
			((IDataTemplate)deliveringTemplate).LoadTemplate = new DeliveringTemplateLoader { parentValues = new object[] { deliveringTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Delivering", deliveringTemplate);

			var readyTemplate = new DataTemplate();
			((IDataTemplate)readyTemplate).LoadTemplate = new ReadyTemplateLoader { parentValues = new object[] { readyTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Ready", readyTemplate);

			var deconstructingTemplate = new DataTemplate();
			((IDataTemplate)deconstructingTemplate).LoadTemplate = new DeconstructingTemplateLoader { parentValues = new object[] { deconstructingTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Deconstructing", deconstructingTemplate);

			var deconstructedTemplate = new DataTemplate();
			((IDataTemplate)deconstructedTemplate).LoadTemplate = new DeconstructedTemplateLoader { parentValues = new object[] { deconstructedTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Deconstructed", deconstructedTemplate);

			var upgradingTemplate = new DataTemplate();
			((IDataTemplate)upgradingTemplate).LoadTemplate = new UpgradingTemplateLoader { parentValues = new object[] { upgradingTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Upgrading", upgradingTemplate);

			var upgradedTemplate = new DataTemplate();
			((IDataTemplate)upgradedTemplate).LoadTemplate = new UpgradedTemplate { parentValues = new object[] { upgradedTemplate, templateResources, templateView, grid, this }, root = this }.LoadDataTemplate;
			templateResources.Add("Upgraded", upgradedTemplate);

			this.WidthRequest = ScaleValue(260);
			this.HeightRequest = ScaleValue(300);
			this.HorizontalOptions = LayoutOptions.Center;
			this.VerticalOptions = LayoutOptions.Center;
			this.Margin = ScaleThicknessValue("5,0");
			this.SetValue(Border.BorderRadiusProperty, ScaleValue(6));
			this.BackgroundColor = (Color)FindStaticResource("Opacity20");
			this.BorderColor = (Color)FindStaticResource("WhiteOpacity20");
			this.SetValue(Border.BorderWidthProperty, ScaleValue(4));

			grid.RowSpacing = 0d;
			grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("135") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("30") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("20") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("50") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("1") });
			grid.RowDefinitions.Add(new RowDefinition());

			var iconImage = new WelneRel.Forms.Xaml.Image();
			iconImage.SetBinding(Xamarin.Forms.Image.SourceProperty, ProvideElementBinding(new ElementExtension { Path = "Id", Tag = "Icon" }, Xamarin.Forms.Image.SourceProperty, iconImage, grid, this));
			iconImage.Margin = ScaleThicknessValue("0,10,0,0");
			grid.Children.Add(iconImage);

			var nameLabel = new Label();
			Grid.SetRow(nameLabel, 1);
			nameLabel.SetBinding(Label.TextProperty, ProvideElementBinding(new ElementExtension { Path = "Id", ToUpper = true }, Label.TextProperty, nameLabel, grid, this));
			nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			nameLabel.HorizontalTextAlignment = TextAlignment.Center;
			nameLabel.VerticalOptions = LayoutOptions.End;
			grid.Children.Add(nameLabel);

			var typeStack = new StackLayout();
			Grid.SetRow(typeStack, 2);
			typeStack.Orientation = StackOrientation.Horizontal;
			typeStack.HorizontalOptions = LayoutOptions.Center;
			typeStack.VerticalOptions = LayoutOptions.Start;

			var colorDot = new Border();
			colorDot.SetBinding(Border.StartColorProperty, ProvideElementBinding(new ElementExtension { Converter = equipmentEndColorConverter, Trigger = "This.Type.Value", Id = "This" }, Border.StartColorProperty, colorDot, typeStack, grid, this));
			colorDot.SetBinding(Border.EndColorProperty, ProvideElementBinding(new ElementExtension { Converter = equipmentColorConverter, Trigger = "This.Type.Value", Id = "This" }, Border.EndColorProperty, colorDot, typeStack, grid, this));
			colorDot.SetValue(Border.AngleProperty, 180d);
			colorDot.SetValue(Border.BorderRadiusProperty, ScaleValue(6));
			colorDot.HeightRequest = ScaleValue(12);
			colorDot.WidthRequest = ScaleValue(12);
			colorDot.HorizontalOptions = LayoutOptions.Center;
			colorDot.VerticalOptions = LayoutOptions.Center;
			typeStack.Children.Add(colorDot);

			var gearTypeLabel = new Label();
			gearTypeLabel.SetBinding(Label.TextProperty, ProvideElementBinding(new ElementExtension { Path = "Value", Tag = "GearType", ToUpper = true, Id = "This.Type" }, Label.TextProperty, gearTypeLabel, typeStack, grid, this));
			gearTypeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			gearTypeLabel.FontSize = ScaleValue(10);
			typeStack.Children.Add(gearTypeLabel);
			grid.Children.Add(typeStack);

			Grid.SetRow(templateView, 3);
			templateView.Margin = ScaleThicknessValue("0,0,0,5");
			templateView.SetBinding(TemplateView.TemplateNameProperty, ProvideElementBinding(new ElementExtension { Path = "Value", Id = "This.Status" }, TemplateView.TemplateNameProperty, templateView, grid, this));
			grid.Children.Add(templateView);

			var separator = new BoxView();
			Grid.SetRow(separator, 4);
			separator.HeightRequest = ScaleValue(1);
			separator.BackgroundColor = (Color)FindStaticResource("WhiteOpacity20");
			separator.VerticalOptions = LayoutOptions.Center;
			separator.Margin = ScaleThicknessValue("10,0");
			grid.Children.Add(separator);

			var benefitsButton = new WelneRel.Forms.Xaml.Button();
			Grid.SetRow(benefitsButton, 5);
			benefitsButton.Clicked += this.OnBenefitsClicked;

			var benefitsLabel = new Label();
			benefitsLabel.Text = LocalizeText("Benefits", true);
			benefitsLabel.VerticalTextAlignment = TextAlignment.Center;
			benefitsLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			benefitsLabel.FontSize = ScaleValue(9);
			benefitsLabel.Margin = ScaleThicknessValue("25,0,0,0");
			benefitsButton.Children.Add(benefitsLabel);

			var arrowImage = new WelneRel.Forms.Xaml.Image();
			arrowImage.Source = ImageSource.FromFile("CollapseArrow");
			arrowImage.VerticalOptions = LayoutOptions.Center;
			arrowImage.HorizontalOptions = LayoutOptions.End;
			arrowImage.Margin = ScaleThicknessValue("0,0,25,0");
			arrowImage.Rotation = 180d;
			benefitsButton.Children.Add(arrowImage);
			grid.Children.Add(benefitsButton);

			var equippedBadge = new Border();
			equippedBadge.SetBinding(VisualElement.IsVisibleProperty, ProvideElementBinding(new ElementExtension { Path = "Value", Converter = (IValueConverter)FindStaticResource("equals"), ConverterParameter = "1", Trigger = "This.EquipActiveSlotStatus.Value", Id = "This.EquipActiveSlotStatus" }, VisualElement.IsVisibleProperty, equippedBadge, grid, this));
			equippedBadge.BackgroundColor = (Color)FindStaticResource("GreenGradient");
			equippedBadge.SetValue(Border.BorderRadiusProperty, ScaleValue(4));
			equippedBadge.Padding = ScaleThicknessValue("10,2");
			equippedBadge.HorizontalOptions = LayoutOptions.Center;
			equippedBadge.VerticalOptions = LayoutOptions.Center;

			var equippedLabel = new Label();
			equippedLabel.Text = LocalizeText("Equipped", true);
			equippedLabel.FontSize = ScaleValue(10);
			equippedLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			equippedBadge.Children.Add(equippedLabel);
			grid.Children.Add(equippedBadge);

			this.Children.Add(grid);
		}

		private static double ScaleValue(double value)
		{
			// A null service provider is passed, so the scale extension gets no target context.
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThicknessValue(string value)
		{
			// The string is parsed before scaling; for example "5,0" gives 5 left and right and 0
			// top and bottom.
			var thickness = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value);
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = thickness }).ProvideValue(null);
		}

		private static GridLength ScaleGridLengthValue(string value)
		{
			// For example "135" parses to an absolute length of 135 before scaling.
			var length = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
			return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = length }).ProvideValue(null);
		}

		private static string LocalizeText(string id, bool toUpper)
		{
			return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = toUpper, Id = id }).ProvideValue(null);
		}

		/// <summary>
		/// Passes the target first, then its parents out to the root, so the extension can resolve
		/// Id paths like "This.Type" against the enclosing elements.
		/// </summary>
		private static BindingBase ProvideElementBinding(ElementExtension extension, BindableProperty property, params object[] targetAndParents)
		{
			var serviceProvider = new XamlServiceProvider();
			// Only the value target is supplied here; unlike the template providers, no name scope
			// or type resolver is added.
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targetAndParents, property));
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(serviceProvider);
		}

		/// <summary>
		/// Looks in this view's own resources first, then the application's, so a local key
		/// overrides an application key of the same name; a key found in neither throws
		/// KeyNotFoundException rather than returning null.
		/// </summary>
		private object FindStaticResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new KeyNotFoundException("StaticResource not found for key " + key);
		}

		#endregion Methods
	}
}
