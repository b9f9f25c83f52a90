/*
 * Builds the crew donations screen in code. It stacks a pending-gift panel, a status panel and a
 * scrolling list of donation benefits. The gift panel is shown only while the gift notification
 * count is not "0". The status panel holds the avatar, level badge, resources, and the energy and
 * XP bars. The static helpers below produce every scaled size, localized text and binding, all
 * fixed when the view is constructed.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class CrewDonationsView : MaskedContentView
    {
        public CrewDonationsView()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            StyleId = "CrewDonations";

            var rootLayout = new StackLayout
            {
                Spacing = Scale(0),
                Padding = ScaleThickness(21, 56, 21, 0)
            };

            // Pending crew gift
            var giftBorder = new Border();
            giftBorder.SetBinding(VisualElement.IsVisibleProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)Resource("notEquals"),
                ConverterParameter = "0",
                Id = "Player.Notifications.Crew.Gifts"
            }));
            giftBorder.Margin = ScaleThickness(0, 0, 0, 10);
            giftBorder.BackgroundColor = (Color)Resource("WhiteOpacity20");
            giftBorder.BorderColor = (Color)Resource("WhiteOpacity10");
            giftBorder.SetValue(Border.BorderWidthProperty, Scale(3));
            giftBorder.SetValue(Border.BorderRadiusProperty, Scale(5));

            var giftGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = ScaleThickness(10, 10, 15, 15)
            };
            giftGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            giftGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(60) });
            giftGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            giftGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(85) });

            var giftImage = new Xaml.Image();
            giftImage.Source = ImageSource.FromFile("CrewGift");
            giftGrid.Children.Add(giftImage);

            var giftInfo = new StackLayout
            {
                Spacing = 0,
                Margin = ScaleThickness(7, 0, 0, 0)
            };
            Grid.SetColumn(giftInfo, 1);

            var giftIdLabel = new Label();
            giftIdLabel.SetBinding(Label.TextProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "UI.Interfaces.Crew.CrewGiftsId"
            }));
            SetFontType(giftIdLabel, FontType.Bold);
            giftIdLabel.FontSize = Scale(12);
            giftIdLabel.Margin = ScaleThickness(0, 7, 0, -3);
            giftInfo.Children.Add(giftIdLabel);

            var giftTitleLabel = new Label();
            giftTitleLabel.Text = Localize("CrewGift");
            SetFontType(giftTitleLabel, FontType.Italic);
            giftTitleLabel.FontSize = Scale(18);
            giftInfo.Children.Add(giftTitleLabel);

            giftGrid.Children.Add(giftInfo);

            var collectButton = new Xaml.Button();
            Grid.SetColumn(collectButton, 2);
            collectButton.SetValue(Xaml.Button.TextProperty, Localize("Collect"));
            collectButton.Style = (Style)Resource("collectButton");
            var collectCommand = new SetParameterExtension
            {
                Element = "UI.Interfaces.Crew.CrewGiftsId.Value"
            };
            collectCommand.Command = Provide(new ActionExtension
            {
                Id = "MELTANIALife.Game.Systems.Crew.CrewSetup.CollectCrewGift"
            });
            collectCommand.Name = "_BoxId";
            collectButton.SetValue(Xaml.Button.CommandProperty, Provide<ICommand>(collectCommand));
            collectButton.SetValue(Xaml.Button.FontSizeProperty, Scale(14));
            collectButton.HeightRequest = Scale(38);
            collectButton.VerticalOptions = LayoutOptions.Center;
            collectButton.SetValue(Border.BorderRadiusProperty, Scale(8));
            collectButton.Margin = ScaleThickness(5, 0, 0, 0);
            giftGrid.Children.Add(collectButton);

            giftBorder.Children.Add(giftGrid);
            rootLayout.Children.Add(giftBorder);

            // Player and crew status
            var statusBorder = new Border();
            statusBorder.BackgroundColor = (Color)Resource("WhiteOpacity20");
            statusBorder.BorderColor = (Color)Resource("WhiteOpacity10");
            statusBorder.SetValue(Border.BorderWidthProperty, Scale(3));
            statusBorder.SetValue(Border.BorderRadiusProperty, Scale(5));

            var statusGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = ScaleThickness(10, 10, 15, 15)
            };
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(40) });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(14) });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(22) });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(14) });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(100) });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(100) });
            statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var avatarImage = new Xaml.Image();
            Grid.SetRowSpan(avatarImage, 5);
            avatarImage.SetBinding(Xamarin.Forms.Image.SourceProperty, Provide(new ElementExtension
            {
                Tag = "Icon",
                Path = "Value",
                Id = "Player.Properties.Avatar"
            }));
            avatarImage.WidthRequest = Scale(95);
            avatarImage.HeightRequest = Scale(95);
            avatarImage.VerticalOptions = LayoutOptions.Start;
            avatarImage.HorizontalOptions = LayoutOptions.Start;
            statusGrid.Children.Add(avatarImage);

            var levelBadge = new Border();
            Grid.SetRowSpan(levelBadge, 5);
            levelBadge.VerticalOptions = LayoutOptions.Center;
            levelBadge.HorizontalOptions = LayoutOptions.End;
            levelBadge.Margin = ScaleThickness(-8, 0, 0, -7);
            levelBadge.BorderColor = Color.Gray;
            levelBadge.SetValue(Border.BorderRadiusProperty, Scale(12));
            levelBadge.HeightRequest = Scale(25);
            levelBadge.WidthRequest = Scale(25);
            levelBadge.BackgroundColor = Color.White;
            levelBadge.TranslationY = Scale(24);
            levelBadge.TranslationX = Scale(-7);

            var levelLabel = new Label();
            levelLabel.SetBinding(Label.TextProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "Player.Properties.Level"
            }));
            levelLabel.TextColor = (Color)Resource("BlueText");
            levelLabel.FontSize = Scale(12);
            levelLabel.HorizontalTextAlignment = TextAlignment.Center;
            levelLabel.HeightRequest = Scale(12);
            levelLabel.VerticalTextAlignment = TextAlignment.Center;
            SetFontType(levelLabel, FontType.Italic);
            levelBadge.Children.Add(levelLabel);
            statusGrid.Children.Add(levelBadge);

            var resourcesLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 3,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(resourcesLayout, 1);
            Grid.SetColumnSpan(resourcesLayout, 2);

            var crewPointsLabel = new Label();
            crewPointsLabel.SetBinding(Label.TextProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)Resource("numberCompactNoOperators"),
                Id = "Player.Resources.CrewResource"
            }));
            SetFontType(crewPointsLabel, FontType.Italic);
            crewPointsLabel.FontSize = Scale(16);
            resourcesLayout.Children.Add(crewPointsLabel);

            var crewPointsImage = new Xaml.Image();
            crewPointsImage.Source = ImageSource.FromFile("CrewPoints");
            crewPointsImage.WidthRequest = Scale(20);
            crewPointsImage.VerticalOptions = LayoutOptions.Start;
            crewPointsImage.Margin = ScaleThickness(0, 0, 5, 0);
            resourcesLayout.Children.Add(crewPointsImage);

            var moneyLabel = new Label();
            moneyLabel.SetBinding(Label.TextProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)Resource("numberCompactNoOperators"),
                Id = "Player.Resources.CheckingAccount"
            }));
            SetFontType(moneyLabel, FontType.Italic);
            moneyLabel.FontSize = Scale(16);
            resourcesLayout.Children.Add(moneyLabel);

            var moneyImage = new Xaml.Image();
            moneyImage.Source = ImageSource.FromFile("PlayerMoney");
            moneyImage.WidthRequest = Scale(20);
            moneyImage.VerticalOptions = LayoutOptions.Start;
            resourcesLayout.Children.Add(moneyImage);

            statusGrid.Children.Add(resourcesLayout);

            var energyBar = new Xaml.ProgressBar();
            Grid.SetColumn(energyBar, 1);
            Grid.SetRow(energyBar, 1);
            Grid.SetColumnSpan(energyBar, 2);
            energyBar.HeightRequest = Scale(14);
            energyBar.SetValue(Xaml.ProgressBar.MinimumProperty, 0d);
            energyBar.SetBinding(Xaml.ProgressBar.MaximumProperty, Provide(new ElementExtension
            {
                Path = "OutputMax",
                Id = "Player.Resources.CrewEnergy"
            }));
            energyBar.SetBinding(Xaml.ProgressBar.ValueProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "Player.Resources.CrewEnergy"
            }));
            energyBar.SetValue(Xaml.ProgressBar.CornerRadiusProperty, Scale(8));
            energyBar.BackgroundColor = (Color)Resource("Opacity20");
            energyBar.SetBinding(Xaml.ProgressBar.BarColorProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Tag = "HealthRatingColor",
                Id = "Player.System.Health.MentalHealthStatus"
            }));
            energyBar.BarBorderColor = (Color)Resource("WhiteOpacity20");
            energyBar.SetValue(Xaml.ProgressBar.BorderWidthProperty, Scale(2));
            energyBar.VerticalOptions = LayoutOptions.Center;
            statusGrid.Children.Add(energyBar);

            var energyLabel = new Label();
            Grid.SetColumn(energyLabel, 1);
            Grid.SetRow(energyLabel, 2);
            energyLabel.Text = Localize("CrewEnergy");
            energyLabel.FontSize = Scale(11);
            SetFontType(energyLabel, FontType.Bold);
            energyLabel.Margin = ScaleThickness(5, 0, 0, 0);
            statusGrid.Children.Add(energyLabel);

            var experienceBar = new Xaml.ProgressBar();
            Grid.SetColumn(experienceBar, 1);
            Grid.SetRow(experienceBar, 3);
            Grid.SetColumnSpan(experienceBar, 2);
            experienceBar.HeightRequest = Scale(14);
            experienceBar.SetValue(Xaml.ProgressBar.MinimumProperty, 0d);
            experienceBar.SetBinding(Xaml.ProgressBar.MaximumProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Trigger = "MELTANIALife.Player.Properties.MyCrew.Level.Value",
                Id = "MELTANIALife.Player.Properties.MyCrew.NextXP"
            }));
            experienceBar.SetBinding(Xaml.ProgressBar.ValueProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "MELTANIALife.Player.Properties.MyCrew.XP"
            }));
            experienceBar.SetValue(Xaml.ProgressBar.CornerRadiusProperty, Scale(8));
            experienceBar.BackgroundColor = (Color)Resource("Opacity20");
            experienceBar.SetBinding(Xaml.ProgressBar.BarColorProperty, Provide(new ElementExtension
            {
                Path = "Value",
                Tag = "HealthRatingColor",
                Id = "Player.System.Health.MentalHealthStatus"
            }));
            experienceBar.BarBorderColor = (Color)Resource("WhiteOpacity20");
            experienceBar.SetValue(Xaml.ProgressBar.BorderWidthProperty, Scale(2));
            experienceBar.VerticalOptions = LayoutOptions.Center;
            statusGrid.Children.Add(experienceBar);

            var crewLevelLabel = new MultiLabel();
            Grid.SetColumn(crewLevelLabel, 1);
            Grid.SetRow(crewLevelLabel, 4);
            crewLevelLabel.SetValue(MultiLabel.Value1Property, Localize("CrewLevel"));
            crewLevelLabel.SetValue(MultiLabel.Value2Property, " ");
            crewLevelLabel.SetBinding(MultiLabel.Value3Property, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "MELTANIALife.Player.Properties.MyCrew.Level"
            }));
            crewLevelLabel.SetValue(Label.FontSizeProperty, Scale(11));
            SetFontType(crewLevelLabel, FontType.Bold);
            crewLevelLabel.Margin = ScaleThickness(5, 0, 0, 0);
            statusGrid.Children.Add(crewLevelLabel);

            var experienceLeftLabel = new MultiLabel();
            Grid.SetColumn(experienceLeftLabel, 2);
            Grid.SetRow(experienceLeftLabel, 4);
            experienceLeftLabel.SetBinding(MultiLabel.Value1Property, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "MELTANIALife.Player.Properties.MyCrew.XPLeft"
            }));
            experienceLeftLabel.SetValue(MultiLabel.Value2Property, " TO ");
            experienceLeftLabel.SetValue(MultiLabel.Value3Property, Localize("Level"));
            experienceLeftLabel.SetValue(MultiLabel.Value4Property, " ");
            experienceLeftLabel.SetBinding(MultiLabel.Value5Property, Provide(new ElementExtension
            {
                Path = "Value",
                Id = "MELTANIALife.Player.Properties.MyCrew.NextLevel"
            }));
            experienceLeftLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
            experienceLeftLabel.SetValue(Label.FontSizeProperty, Scale(11));
            SetFontType(experienceLeftLabel, FontType.Bold);
            experienceLeftLabel.Margin = ScaleThickness(0, 0, 5, 0);
            statusGrid.Children.Add(experienceLeftLabel);

            statusBorder.Children.Add(statusGrid);
            rootLayout.Children.Add(statusBorder);

            var separator = new BoxView();
            separator.HeightRequest = Scale(1);
            separator.BackgroundColor = (Color)Resource("WhiteOpacity20");
            separator.Margin = ScaleThickness(10, 13, 10, 0);
            rootLayout.Children.Add(separator);

            // Donation benefits
            var benefitsScroll = new ScrollView();
            var benefitsView = new ItemsView();
            benefitsView.SetBinding(ItemsView.ItemsSourceProperty, Provide(new ElementExtension
            {
                Path = "Elements",
                Id = "MELTANIALife.Player.Properties.MyCrew.Donations.Benefits"
            }));
            benefitsView.SetValue(ItemsView.ItemTemplateProperty, new DataTemplate(CreateBenefitTemplate));
            var benefitsLayout = new StackLayout
            {
                Spacing = 2,
                Padding = ScaleThickness(0, 0, 0, 100)
            };
            benefitsView.SetValue(ContentView.ContentProperty, benefitsLayout);
            benefitsScroll.Content = benefitsView;
            rootLayout.Children.Add(benefitsScroll);

            Content = rootLayout;
        }

        static T Provide<T>(IMarkupExtension<T> extension)
        {
            // Passes null as the service provider, so each extension must produce its value
            // without one.
            return extension.ProvideValue(null);
        }

        static object Resource(string key)
        {
            return Application.Current.Resources[key];
        }

        static double Scale(double value)
        {
            return Provide(new ScaleExtension { Value = value });
        }

        static Thickness ScaleThickness(double left, double top, double right, double bottom)
        {
            return Provide(new ScaleThicknessExtension { Value = new Thickness(left, top, right, bottom) });
        }

        static GridLength ScaleGridLength(double value)
        {
            return Provide(new ScaleGridLengthExtension { Value = new GridLength(value) });
        }

        static string Localize(string id)
        {
            // ToUpper makes every localized label on this screen upper-case.
            return Provide(new LocalizeExtension { ToUpper = true, Id = id });
        }

        static void SetFontType(BindableObject view, FontType fontType)
        {
            view.SetValue(Fonts.FontTypeProperty, (FontType?)fontType);
        }
    }
}
