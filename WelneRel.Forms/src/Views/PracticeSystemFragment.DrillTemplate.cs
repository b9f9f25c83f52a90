/*
 * Builds the drill card in code. The card is a button carrying appear-animation settings and a
 * navigate command, holding a three-row grid with the level, icon, name and a colored
 * practice-type badge. Every binding goes through CardBinding, so element ids are resolved with
 * the card's own view as the target.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using ParticleView = WelneRel.Forms.Xaml.ParticleView;

namespace WelneRel.Forms.Views
{
    public partial class PracticeSystemFragment : MaskedContentView
    {
        private ParticleView _particleView;

        /// <summary>
        /// The drill card (the PracticeTemplate of PracticeSystemFragment.xaml): level, icon, name
        /// and practice type; it opens the drill, and is enabled only while no practice runs.
        /// </summary>
        private object LoadDrillTemplate()
        {
            // The card begins at 0.7 scale and zero opacity; this method leaves changing them to
            // the Appear animation attached below.
            var button = new Button
            {
                Scale = 0.7,
                Opacity = 0,
                BackgroundColor = (Color)AppResource("WhiteOpacity10"),
                BorderColor = (Color)AppResource("WhiteOpacity20")
            };
            // The animation settings are attached properties of Animations, set here the way
            // markup would set them on the element.
            button.SetValue(Animations.DelayProperty, 500);
            button.SetValue(Animations.DelayRangeProperty, 500);
            button.SetValue(Animations.AnimationProperty, AnimationType.Appear);
            button.SetValue(Border.BorderRadiusProperty, Scaled(5));
            button.SetValue(Border.BorderWidthProperty, Scaled(4));
            // The navigate command is built for this button with PassBindingContext set, so the
            // DrillFragment opened forward gets the card's binding context.
            button.SetValue(Button.CommandProperty, new NavigateExtension
            {
                Operation = NavigationOperation.Forward,
                Mode = NavigationMode.Fragment,
                Type = typeof(DrillFragment),
                PassBindingContext = true
            }.GetCommand(button));
            // This id is an absolute path rather than a "This" one, so all cards read the same
            // source value through the application-level "equals" converter.
            CardBinding(button, IsEnabledProperty, new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)AppResource("equals"),
                ConverterParameter = "",
                Id = "NBALife.Player.System.Practice.CurrentPracticeId"
            });

            // The grid is 120 units tall before scaling. It has a star row holding both the level
            // and the icon, an Auto row for the name, and a fixed 27-unit row for the type badge.
            var grid = new Grid
            {
                HeightRequest = Scaled(120),
                VerticalOptions = LayoutOptions.Center,
                Padding = ScaledThickness(new Thickness(0, 10, 0, 10))
            };
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = ScaledGridLength(new GridLength(27)) });

            // No row is set, so the level shares row 0 with the centered icon; the translations
            // shift it up and to the right.
            var levelLabel = new Label
            {
                FontSize = Scaled(32),
                TranslationY = Scaled(-10),
                TranslationX = Scaled(7)
            };
            // The relative "This." id resolves against the drill bound to this card.
            CardBinding(levelLabel, Label.TextProperty, new ElementExtension { Path = "Value", Id = "This.DrillLevel" });
            levelLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            grid.Children.Add(levelLabel);

            var icon = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = ScaledThickness(new Thickness(0, 0, 0, 5))
            };
            // The icon binds to the element's Id with the "Icon" tag, whereas the level reads
            // Value.
            CardBinding(icon, Xamarin.Forms.Image.SourceProperty, new ElementExtension { Path = "Id", Tag = "Icon" });
            grid.Children.Add(icon);

            var nameLabel = new Label
            {
                FontSize = Scaled(15),
                HorizontalTextAlignment = TextAlignment.Center
            };
            CardBinding(nameLabel, Label.TextProperty, new ElementExtension { Path = "Id", ToUpper = true });
            nameLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            Grid.SetRow(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var typeBorder = new Border
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            typeBorder.SetValue(Border.BorderRadiusProperty, Scaled(5));
            // The badge color comes from the fragment's own Resources, not the application's,
            // keyed by the practice type value.
            CardBinding(typeBorder, BackgroundColorProperty, new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)Resources["practiceColorConverter"],
                Id = "This.PracticeType"
            });
            Grid.SetRow(typeBorder, 2);

            var typeLabel = new KerningLabel
            {
                Kerning = 1,
                TextColor = Color.White,
                FontSize = Scaled(12),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = ScaledThickness(new Thickness(10, 5))
            };
            // This reads the same This.PracticeType as the badge color; the Description tag gives
            // the label text instead of the raw value.
            CardBinding(typeLabel, Label.TextProperty, new ElementExtension
            {
                Path = "Value",
                Tag = "Description",
                ToUpper = true,
                Id = "This.PracticeType"
            });
            typeLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            // Because the label sits inside the centered border, the badge is sized by the label
            // plus its margin.
            typeBorder.Children.Add(typeLabel);
            grid.Children.Add(typeBorder);

            button.Children.Add(grid);
            return button;
        }

        /// <summary>
        /// Binds with the card's view as the target, so "This" ids follow the drill it shows.
        /// </summary>
        private static void CardBinding(BindableObject target, BindableProperty property, ElementExtension extension)
        {
            // The cast selects the IMarkupExtension<BindingBase> overload, so ProvideValue returns
            // a binding; that binding is then set on the same property the provider was given.
            target.SetBinding(property, ((IMarkupExtension<BindingBase>)extension).ProvideValue(new XamarinXamlServiceProvider(target, property)));
        }
    }
}
