/*
 * Builds a deals screen in code: a themed title bar with a back button to home, and a list bound
 * to the Player.BizTeam elements. The list header holds two cards, a current-contract card and an
 * empty-slot card with a sign button, and both compare TeamId against the same parameter through
 * opposite converters. Markup extensions are called directly. Resource, Bind and Navigate route
 * the enclosing elements and the shared name scope through ServiceFor, while Scale,
 * ScaleThickness, ScaleGridLength and Localize pass no provider.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{

	public partial class DealsFragment : MaskedContentView
	{
		/// <summary>
		/// Looked up by name through reflection so Resource can hand the Converter property to
		/// StaticResourceExtension as the value target, the same as a XAML converter attribute
		/// would.
		/// </summary>
		static readonly PropertyInfo ConverterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter");

		/// <summary>
		/// Set at the start of InitializeComponent, before any Resource, Bind or Navigate call uses
		/// it.
		/// </summary>
		NameScope layoutNameScope;

		/// <summary>
		/// Children are fully configured before being added to their parent. Each parents list
		/// passed to a helper names every ancestor innermost-first, ending with this view, so it
		/// must be kept in step with where the element is finally added.
		/// </summary>
		void InitializeComponent()
		{
			layoutNameScope = new NameScope();
			NameScope.SetNameScope(this, layoutNameScope);

			var body = new StackLayout();
			var dealsList = new ListView();
			var header = new Grid();

			var listResources = new ResourceDictionary();
			listResources.Add("Locked", new DataTemplate(LoadLockedCell));
			listResources.Add("Empty", new DataTemplate(LoadEmptyCell));
			listResources.Add("Active", new DataTemplate(LoadActiveCell));

			SetValue(Theme.TitleProperty, Localize("Deals", true));
			SetValue(Theme.AngleProperty, 0d);
			SetValue(Theme.StartColorProperty, Resource("DealsHeaderStart", Theme.StartColorProperty, this));
			SetValue(Theme.EndColorProperty, Resource("DealsHeaderEnd", Theme.EndColorProperty, this));
			SetValue(Theme.TutorialIdProperty, "Tutorial-Deals");

			var leftPanel = new Grid();
			var homeButton = new Button();
			homeButton.SetValue(Button.ElementIdProperty, "Deals-Home");
			homeButton.SetValue(Button.ArrowRotateProperty, 180d);
			homeButton.SetValue(Button.ArrowTranslateYProperty, Scale(26));
			homeButton.SetValue(Button.CommandProperty, Navigate(new NavigateExtension { Mode = NavigationMode.Modal, Operation = NavigationOperation.Back }, homeButton, leftPanel, this));
			homeButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
			homeButton.SetValue(VisualElement.WidthRequestProperty, Scale(44));
			var homeImage = new Image();
			homeImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("Home.png"));
			homeImage.SetValue(View.MarginProperty, ScaleThickness("10,10"));
			homeButton.Children.Add(homeImage);
			leftPanel.Children.Add(homeButton);
			SetValue(Theme.LeftViewProperty, leftPanel);

			body.SetValue(StackLayout.SpacingProperty, Scale(10));
			var myContractsLabel = new Label();
			myContractsLabel.SetValue(Label.TextProperty, Localize("MyContracts"));
			myContractsLabel.SetValue(Label.FontSizeProperty, Scale(14));
			myContractsLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			myContractsLabel.SetValue(View.MarginProperty, ScaleThickness("20,20,0,0"));
			myContractsLabel.TextColor = (Color)Resource("DarkGrayText", Label.TextColorProperty, myContractsLabel, body, this);
			body.Children.Add(myContractsLabel);

			dealsList.SetBinding(ListView.ItemsSourceProperty, Bind(new ElementExtension { Path = "Elements", Id = "Player.BizTeam" }, ListView.ItemsSourceProperty, dealsList, body, this));
			dealsList.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
			dealsList.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);
			dealsList.SetValue(ListView.RowHeightProperty, ((IMarkupExtension<int>)new ScaleIntExtension { Value = 100 }).ProvideValue(null));
			header.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("15,0,15,7"));

			var contractButton = new Button();
			var contractVisible = new ElementExtension { Path = "Value" };
			contractVisible.Converter = (IValueConverter)Resource("notEquals", ConverterProperty, contractVisible, contractButton, header, dealsList, body, this);
			contractVisible.ConverterParameter = "";
			contractVisible.Id = "NBALife.Player.Properties.TeamId";
			contractButton.SetBinding(VisualElement.IsVisibleProperty, Bind(contractVisible, VisualElement.IsVisibleProperty, contractButton, header, dealsList, body, this));
			contractButton.SetValue(Button.CommandProperty, Navigate(new NavigateExtension { Mode = NavigationMode.Fragment, Type = typeof(ContractDetailsFragment), Element = "Player.System.Salary.TeamContractIdLink.Value", Operation = NavigationOperation.Forward }, contractButton, header, dealsList, body, this));
			contractButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("0,15,0,15"));
			contractButton.SetValue(Border.BorderWidthProperty, Scale(3));
			contractButton.SetValue(Border.BorderRadiusProperty, Scale(8));
			contractButton.BorderColor = (Color)Resource("ChatterContactActiveBorder", Border.BorderColorProperty, contractButton, header, dealsList, body, this);
			contractButton.SetValue(VisualElement.BackgroundColorProperty, Color.White);

			var contractGrid = new Grid();
			contractGrid.SetValue(Grid.RowSpacingProperty, 0d);
			contractGrid.SetValue(Grid.ColumnSpacingProperty, 0d);
			contractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("70") });
			contractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			contractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("45") });

			var teamIcon = new Image();
			teamIcon.SetBinding(Image.SourceProperty, Bind(new ElementExtension { Path = "Value", Tag = "Icon", Id = "NBALife.Player.Properties.TeamId" }, Image.SourceProperty, teamIcon, contractGrid, contractButton, header, dealsList, body, this));
			teamIcon.SetValue(VisualElement.HeightRequestProperty, Scale(62));
			teamIcon.SetValue(VisualElement.WidthRequestProperty, Scale(53));
			teamIcon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
			teamIcon.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
			contractGrid.Children.Add(teamIcon);

			var contractInfo = new StackLayout();
			contractInfo.SetValue(Grid.ColumnProperty, 1);
			contractInfo.SetValue(StackLayout.SpacingProperty, Scale(2));
			contractInfo.SetValue(View.MarginProperty, ScaleThickness("10,0,0,0"));
			contractInfo.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

			var teamNameLabel = new Label();
			teamNameLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension { Path = "Value", Id = "NBALife.Player.Properties.TeamId" }, Label.TextProperty, teamNameLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this));
			teamNameLabel.TextColor = (Color)Resource("GearEquipButtonStart", Label.TextColorProperty, teamNameLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			teamNameLabel.SetValue(Label.FontSizeProperty, Scale(16));
			teamNameLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			contractInfo.Children.Add(teamNameLabel);

			var expiresLabel = new Label();
			var expiresVisible = new ElementExtension { Path = "Value" };
			expiresVisible.Converter = (IValueConverter)Resource("equals", ConverterProperty, expiresVisible, expiresLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			expiresVisible.ConverterParameter = "Active";
			expiresVisible.Id = "Player.System.Salary.TeamContractStatus";
			expiresLabel.SetBinding(VisualElement.IsVisibleProperty, Bind(expiresVisible, VisualElement.IsVisibleProperty, expiresLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this));
			var expiresTime = new ElementExtension();
			expiresTime.Converter = (IValueConverter)Resource("time", ConverterProperty, expiresTime, expiresLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			expiresTime.Path = "TimeRemaining";
			expiresTime.StringFormat = Localize("Expires", true);
			expiresTime.Id = "Player.System.Salary.TeamContractIdLink.Value.ContractTime";
			// Signing another team replaces the contract, so its term is looked up again then.
			expiresTime.Trigger = "MELTANIALife.Player.System.Salary.Contracts.Elements";
			expiresLabel.SetBinding(Label.TextProperty, Bind(expiresTime, Label.TextProperty, expiresLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this));
			expiresLabel.TextColor = (Color)Resource("DarkGrayText", Label.TextColorProperty, expiresLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			expiresLabel.SetValue(Label.FontSizeProperty, Scale(10));
			expiresLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			contractInfo.Children.Add(expiresLabel);

			var expiredLabel = new Label();
			var expiredVisible = new ElementExtension { Path = "Value" };
			expiredVisible.Converter = (IValueConverter)Resource("equals", ConverterProperty, expiredVisible, expiredLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			expiredVisible.ConverterParameter = "Inactive";
			expiredVisible.Id = "Player.System.Salary.TeamContractStatus";
			expiredLabel.SetBinding(VisualElement.IsVisibleProperty, Bind(expiredVisible, VisualElement.IsVisibleProperty, expiredLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this));
			expiredLabel.SetValue(Label.TextProperty, Localize("Expired", true));
			expiredLabel.TextColor = (Color)Resource("RedText", Label.TextColorProperty, expiredLabel, contractInfo, contractGrid, contractButton, header, dealsList, body, this);
			expiredLabel.SetValue(Label.FontSizeProperty, Scale(10));
			expiredLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			contractInfo.Children.Add(expiredLabel);
			contractGrid.Children.Add(contractInfo);

			var arrowImage = new TintedImage();
			arrowImage.SetValue(Grid.ColumnProperty, 2);
			arrowImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("RightWhiteArrow.png"));
			arrowImage.TintColor = (Color)Resource("DarkGrayText", TintedImage.TintColorProperty, arrowImage, contractGrid, contractButton, header, dealsList, body, this);
			contractGrid.Children.Add(arrowImage);
			contractButton.Children.Add(contractGrid);
			header.Children.Add(contractButton);

			var noContractBorder = new Border();
			var noContractVisible = new ElementExtension { Path = "Value" };
			noContractVisible.Converter = (IValueConverter)Resource("equals", ConverterProperty, noContractVisible, noContractBorder, header, dealsList, body, this);
			noContractVisible.ConverterParameter = "";
			noContractVisible.Id = "NBALife.Player.Properties.TeamId";
			noContractBorder.SetBinding(VisualElement.IsVisibleProperty, Bind(noContractVisible, VisualElement.IsVisibleProperty, noContractBorder, header, dealsList, body, this));
			noContractBorder.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("0,15,0,15"));
			noContractBorder.SetValue(Border.BorderWidthProperty, Scale(3));
			noContractBorder.SetValue(Border.BorderRadiusProperty, Scale(8));
			noContractBorder.BorderColor = (Color)Resource("ChatterContactActiveBorder", Border.BorderColorProperty, noContractBorder, header, dealsList, body, this);
			noContractBorder.SetValue(VisualElement.BackgroundColorProperty, Color.White);

			var noContractGrid = new Grid();
			noContractGrid.SetValue(Grid.RowSpacingProperty, 0d);
			noContractGrid.SetValue(Grid.ColumnSpacingProperty, 0d);
			noContractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("70") });
			noContractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			noContractGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("75") });

			var slotImage = new Image();
			slotImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("DashedSLOT.png"));
			slotImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
			slotImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
			noContractGrid.Children.Add(slotImage);

			var noContractInfo = new StackLayout();
			noContractInfo.SetValue(Grid.ColumnProperty, 1);
			noContractInfo.SetValue(StackLayout.SpacingProperty, Scale(2));
			noContractInfo.SetValue(View.MarginProperty, ScaleThickness("10,0,0,0"));
			noContractInfo.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

			var teamContractLabel = new Label();
			teamContractLabel.SetValue(Label.TextProperty, Localize("TeamContract"));
			teamContractLabel.TextColor = (Color)Resource("GearEquipButtonStart", Label.TextColorProperty, teamContractLabel, noContractInfo, noContractGrid, noContractBorder, header, dealsList, body, this);
			teamContractLabel.SetValue(Label.FontSizeProperty, Scale(16));
			teamContractLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			noContractInfo.Children.Add(teamContractLabel);

			var noneLabel = new Label();
			noneLabel.SetValue(Label.TextProperty, Localize("NoCurrentContracts", true));
			noneLabel.TextColor = (Color)Resource("DarkGrayText", Label.TextColorProperty, noneLabel, noContractInfo, noContractGrid, noContractBorder, header, dealsList, body, this);
			noneLabel.SetValue(Label.FontSizeProperty, Scale(10));
			noneLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			noContractInfo.Children.Add(noneLabel);
			noContractGrid.Children.Add(noContractInfo);

			var signButton = new Button();
			signButton.SetValue(Grid.ColumnProperty, 2);
			signButton.SetValue(Button.ElementIdProperty, "Deals-Sign");
			signButton.SetValue(Button.ArrowRotateProperty, -90d);
			signButton.SetValue(Button.ArrowTranslateXProperty, Scale(-30));
			signButton.SetValue(Button.CommandProperty, Navigate(new NavigateExtension { Mode = NavigationMode.Fragment, Type = typeof(TeamsFragment), Operation = NavigationOperation.Forward }, signButton, noContractGrid, noContractBorder, header, dealsList, body, this));
			signButton.SetValue(Button.TextProperty, Localize("Sign", true));
			signButton.BackgroundColor = (Color)Resource("DarkPurple", VisualElement.BackgroundColorProperty, signButton, noContractGrid, noContractBorder, header, dealsList, body, this);
			signButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
			signButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
			signButton.SetValue(Border.BorderRadiusProperty, Scale(8));
			signButton.SetValue(VisualElement.WidthRequestProperty, Scale(60));
			signButton.SetValue(VisualElement.HeightRequestProperty, Scale(38));
			signButton.SetValue(Button.FontSizeProperty, Scale(16));
			signButton.SetValue(Fonts.FontTypeProperty, FontType.Black);
			noContractGrid.Children.Add(signButton);
			noContractBorder.Children.Add(noContractGrid);
			header.Children.Add(noContractBorder);

			dealsList.SetValue(ListView.HeaderProperty, header);
			dealsList.SetValue(ListView.ItemTemplateProperty, new StatusTemplateSelector());
			dealsList.Resources = listResources;
			var footer = new BoxView();
			footer.SetValue(VisualElement.HeightRequestProperty, Scale(100));
			dealsList.SetValue(ListView.FooterProperty, footer);
			body.Children.Add(dealsList);

			SetValue(ContentView.ContentProperty, body);
		}

		/// <summary>
		/// Every markup extension gets the same scope, so names registered in InitializeComponent
		/// resolve; parents run from the innermost element out to this view.
		/// </summary>
		IServiceProvider ServiceFor(object property, object[] parents)
		{
			var provider = new XamlServiceProvider();
			provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, property));
			// The name-scope interface is fetched by name from NameScopeProvider's interfaces
			// rather than named as a type.
			provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = layoutNameScope });
			return provider;
		}

		object Resource(string key, object property, params object[] parents)
		{
			return new StaticResourceExtension { Key = key }.ProvideValue(ServiceFor(property, parents));
		}

		BindingBase Bind(ElementExtension element, BindableProperty property, params object[] parents)
		{
			return ((IMarkupExtension<BindingBase>)element).ProvideValue(ServiceFor(property, parents));
		}

		ICommand Navigate(NavigateExtension navigate, params object[] parents)
		{
			// Navigation commands always target Button.CommandProperty, whatever element is passed
			// first.
			return ((IMarkupExtension<ICommand>)navigate).ProvideValue(ServiceFor(Button.CommandProperty, parents));
		}

		/// <summary>
		/// Passes a null provider, so the scale extensions must not need a target.
		/// </summary>
		static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		static Thickness ScaleThickness(string value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
		}

		static GridLength ScaleGridLength(string value)
		{
			return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
		}

		/// <summary>
		/// Only sets ToUpper when asked, leaving the extension's default otherwise.
		/// </summary>
		static string Localize(string id, bool toUpper = false)
		{
			var localize = new LocalizeExtension();
			if (toUpper)
				localize.ToUpper = true;
			localize.Id = id;
			// With toUpper false, the result depends on the extension's default for ToUpper.
			return ((IMarkupExtension<string>)localize).ProvideValue(null);
		}
	}
}
