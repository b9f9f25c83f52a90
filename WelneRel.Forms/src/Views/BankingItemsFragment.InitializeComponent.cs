/*
 * Builds the banking screen's view tree in code. It sets a themed title, colors and a back button,
 * then fills a three-row grid with a balance card, a juice counter and a templated list of money
 * items. Helper methods at the end turn markup extensions into the values, bindings and resources
 * this method uses.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

// ReSharper disable once CheckNamespace
namespace WelneRel.Forms.Views
{
	public partial class BankingItemsFragment : MaskedContentView
	{
        /// <summary>
        /// Balance title and juice grid get no row, so both sit in row 0. Content is assigned only
        /// after every child is added.
        /// </summary>
        private void InitializeComponent()
        {
            Grid bodyGrid = new Grid();
            ListView itemsList = new ListView();

            ResourceDictionary templates = new ResourceDictionary();
            itemsList.Resources = templates;
            templates.Add("Use", new DataTemplate(CreateUseCell));
            templates.Add("BuyAndUse", new DataTemplate(CreateBuyAndUseCell));

            SetValue(Theme.TitleProperty, Localize("Dyme", true));
            SetValue(Theme.StartColorProperty, StaticResource("BankingStart", Theme.StartColorProperty, this));
            SetValue(Theme.EndColorProperty, StaticResource("BankingEnd", Theme.EndColorProperty, this));

            StyleId =  "DymeAddMoney";
            SetValue(Theme.AngleProperty, 0d);

            WelneRel.Forms.Xaml.Button backButton = new WelneRel.Forms.Xaml.Button();
            backButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Dyme-Back");
            ICommand backCommand = ((IMarkupExtension<ICommand>)new NavigateExtension
            {
                Operation = NavigationOperation.Back
            }).ProvideValue(Target(WelneRel.Forms.Xaml.Button.CommandProperty, backButton, this));
            backButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, backCommand);
            backButton.BackgroundColor = Color.Transparent;
            backButton.WidthRequest = Scale(44);

            WelneRel.Forms.Xaml.Image backImage = new WelneRel.Forms.Xaml.Image();
            backImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("BackArrow.png"));
            backImage.SetValue(View.MarginProperty, ScaleThickness(new Thickness(10, 10)));
            backButton.Children.Add(backImage);
            SetValue(Theme.LeftViewProperty, backButton);

            bodyGrid.Margin = ScaleThickness(new Thickness(20, 10, 20, 0));
            bodyGrid.RowSpacing = 0;
            bodyGrid.RowDefinitions.Add(new RowDefinition{Height = new GridLength(1, GridUnitType.Auto)});
            bodyGrid.RowDefinitions.Add(new RowDefinition{Height = new GridLength(1, GridUnitType.Auto)});
            bodyGrid.RowDefinitions.Add(new RowDefinition{Height = new GridLength(1, GridUnitType.Star)});

            Grid.SetRow(itemsList, 2);
            itemsList.SetBinding(ListView.ItemsSourceProperty, Element("GameItems.Money", "Elements", ListView.ItemsSourceProperty, itemsList, bodyGrid, this));
            itemsList.RowHeight = ScaleInt(90);
            itemsList.SeparatorVisibility = SeparatorVisibility.None;
            itemsList.BackgroundColor = Color.Transparent;

            Label headerLabel = new Label
            {
                HeightRequest = Scale(30),
                VerticalTextAlignment = TextAlignment.End,
                Text = Localize("CashInfusion")
            };
            headerLabel.TextColor = (Color)StaticResource("DarkGrayText", Label.TextColorProperty, headerLabel, itemsList, bodyGrid, this);
            headerLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            headerLabel.FontSize = Scale(16);
            itemsList.Header = headerLabel;
            itemsList.Footer = new BoxView
            {
                HeightRequest = Scale(100)
            };
            itemsList.ItemTemplate = new UseTemplateSelector();
            bodyGrid.Children.Add(itemsList);

            Label balanceTitle = new Label
            {
                Text = Localize("Balance")
            };
            balanceTitle.TextColor = (Color)StaticResource("DarkGrayText", Label.TextColorProperty, balanceTitle, bodyGrid, this);
            balanceTitle.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            balanceTitle.FontSize = Scale(16);
            balanceTitle.Margin = ScaleThickness(new Thickness(10, 0, 0, 5));
            bodyGrid.Children.Add(balanceTitle);

            Border balanceBorder = new Border();
            Grid.SetRow(balanceBorder, 1);
            balanceBorder.SetValue(Border.BorderRadiusProperty, Scale(8));
            balanceBorder.SetValue(Border.BorderWidthProperty, Scale(4));
            balanceBorder.BorderColor = (Color)StaticResource("Opacity20", Border.BorderColorProperty, balanceBorder, bodyGrid, this);
            balanceBorder.BackgroundColor = Color.White;
            balanceBorder.Padding = ScaleThickness(new Thickness(50, 25, 50, 25));

            StackLayout balanceStack = new StackLayout();

            StackLayout balanceRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumnSpan(balanceRow, 2);
            balanceRow.Children.Add(new Xamarin.Forms.Image
            {
                Source = ImageSource.FromFile("BoostsMoney"),
                HeightRequest = Scale(35),
                WidthRequest = Scale(35),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            });

            StatLabel balanceLabel = new StatLabel();
            balanceLabel.SetBinding(StatLabel.ValueProperty, Element("Player.Resources.CheckingAccountNoFormat", "Value", StatLabel.ValueProperty, balanceLabel, balanceRow, balanceStack, balanceBorder, bodyGrid, this));
            balanceLabel.ValueConverter = (WelneRel.Forms.Xaml.Converter)StaticResource("number", StatLabel.ValueConverterProperty, balanceLabel, balanceRow, balanceStack, balanceBorder, bodyGrid, this);
            balanceLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            balanceLabel.FontSize = Scale(35);
            balanceLabel.TextColor = (Color)StaticResource("BankingAppMainColor", StatLabel.TextColorProperty, balanceLabel, balanceRow, balanceStack, balanceBorder, bodyGrid, this);
            balanceLabel.IncrementColor = (Color)StaticResource("BankingAppIncrementColor", StatLabel.IncrementColorProperty, balanceLabel, balanceRow, balanceStack, balanceBorder, bodyGrid, this);
            balanceLabel.PlaySound = true;
            balanceRow.Children.Add(balanceLabel);
            balanceStack.Children.Add(balanceRow);

            LabelStack earningsHeader = new LabelStack();
            earningsHeader.SetValue(LabelStack.FontSizeProperty, Scale(10));
            earningsHeader.TextColor = (Color)StaticResource("DarkGrayText", LabelStack.TextColorProperty, earningsHeader, balanceStack, balanceBorder, bodyGrid, this);
            earningsHeader.SetValue(View.MarginProperty, ScaleThickness(new Thickness(0, 15, 0, 0)));
            earningsHeader.SetValue(LabelStack.TextProperty, Localize("LifetimeEarnings", true));
            balanceStack.Children.Add(earningsHeader);

            ListView earningsList = new ListView();
            earningsList.SetBinding(ListView.ItemsSourceProperty, Element("DalvaVan.UI.Interfaces.CellPhone.AppList.Dyme.Earnings", "Elements", ListView.ItemsSourceProperty, earningsList, balanceStack, balanceBorder, bodyGrid, this));
            earningsList.HeightRequest = Scale(50);
            earningsList.RowHeight = ScaleInt(18);
            earningsList.SeparatorVisibility = SeparatorVisibility.None;
            earningsList.BackgroundColor = Color.Transparent;
            earningsList.ItemTemplate = new DataTemplate(CreateEarningsCell);
            balanceStack.Children.Add(earningsList);

            LabelStack payoutsHeader = new LabelStack();
            payoutsHeader.SetValue(LabelStack.FontSizeProperty, Scale(10));
            payoutsHeader.TextColor = (Color)StaticResource("DarkGrayText", LabelStack.TextColorProperty, payoutsHeader, balanceStack, balanceBorder, bodyGrid, this);
            payoutsHeader.SetValue(View.MarginProperty, ScaleThickness(new Thickness(0, 15, 0, 0)));
            payoutsHeader.SetValue(LabelStack.TextProperty, Localize("LifetimePayouts", true));
            balanceStack.Children.Add(payoutsHeader);

            ListView payoutsList = new ListView();
            payoutsList.SetBinding(ListView.ItemsSourceProperty, Element("DalvaVan.UI.Interfaces.CellPhone.AppList.Dyme.Payouts", "Elements", ListView.ItemsSourceProperty, payoutsList, balanceStack, balanceBorder, bodyGrid, this));
            payoutsList.HeightRequest = Scale(70);
            payoutsList.RowHeight = ScaleInt(18);
            payoutsList.SeparatorVisibility = SeparatorVisibility.None;
            payoutsList.BackgroundColor = Color.Transparent;
            payoutsList.ItemTemplate = new DataTemplate(CreatePayoutsCell);
            balanceStack.Children.Add(payoutsList);

            balanceBorder.Children.Add(balanceStack);
            bodyGrid.Children.Add(balanceBorder);

            Grid juiceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End
            };
            juiceGrid.ColumnDefinitions.Add(new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)});
            juiceGrid.ColumnDefinitions.Add(new ColumnDefinition{Width = ScaleGridLength(new GridLength(20))});

            StatLabel juiceLabel = new StatLabel();
            juiceLabel.SetBinding(StatLabel.ValueProperty, Element("Player.Resources.Juice", "Value", StatLabel.ValueProperty, juiceLabel, juiceGrid, bodyGrid, this));
            juiceLabel.ValueConverter = (WelneRel.Forms.Xaml.Converter)StaticResource("number", StatLabel.ValueConverterProperty, juiceLabel, juiceGrid, bodyGrid, this);
            juiceLabel.TextColor = (Color)StaticResource("DarkGrayText", StatLabel.TextColorProperty, juiceLabel, juiceGrid, bodyGrid, this);
            juiceLabel.FontSize = Scale(16);
            juiceLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            juiceLabel.HorizontalOptions = LayoutOptions.Fill;
            juiceLabel.VerticalOptions = LayoutOptions.Center;
            juiceLabel.PlaySound = true;
            juiceGrid.Children.Add(juiceLabel);

            WelneRel.Forms.Xaml.Image juiceImage = new WelneRel.Forms.Xaml.Image();
            juiceImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("BoostsJuice.png"));
            juiceImage.SetValue(VisualElement.WidthRequestProperty, Scale(20));
            juiceImage.SetValue(VisualElement.HeightRequestProperty, Scale(20));
            Grid.SetColumn(juiceImage, 1);
            juiceGrid.Children.Add(juiceImage);
            bodyGrid.Children.Add(juiceGrid);

            SetValue(ContentView.ContentProperty, bodyGrid);
        }

        private static double Scale(double value)
        {
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        private static int ScaleInt(int value)
        {
            return ((IMarkupExtension<int>)new ScaleIntExtension { Value = value }).ProvideValue(null);
        }

        private static Thickness ScaleThickness(Thickness value)
        {
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }

        private static GridLength ScaleGridLength(GridLength value)
        {
            return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
        }

        private static string Localize(string id, bool toUpper = false)
        {
            LocalizeExtension extension = new LocalizeExtension();
            // ToUpper is set only when asked for, so otherwise the extension keeps its default.
            if (toUpper)
                extension.ToUpper = true;
            extension.Id = id;
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }

        /// <summary>
        /// Parents run from the target element outward and end with this fragment, for example
        /// balanceLabel, balanceRow, balanceStack, balanceBorder, bodyGrid, this.
        /// </summary>
        private static BindingBase Element(string id, string path, BindableProperty property, params object[] parents)
        {
            return ((IMarkupExtension<BindingBase>)new ElementExtension { Path = path, Id = id }).ProvideValue(Target(property, parents));
        }

        private static object StaticResource(string key, BindableProperty property, params object[] parents)
        {
            return ((IMarkupExtension)new StaticResourceExtension { Key = key }).ProvideValue(Target(property, parents));
        }

        private static IServiceProvider Target(BindableProperty property, params object[] parents)
        {
            XamlServiceProvider provider = new XamlServiceProvider();
            // The provider exposes only the value-target service, carrying the parent chain and
            // the property being set.
            provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, property));
            return provider;
        }
	}
}
