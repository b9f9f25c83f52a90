/*
 * Builds the data template for a horizontal row: a bold localized "Flip: " label, a "Complete"
 * label and a collect button, with sizes and margins passed through scaling helpers. Each helper
 * wraps a markup extension and calls ProvideValue directly in code. The button's style and command
 * come from extensions that are given a value-target chain. CreateServices builds that chain from
 * the button, the layout and the parentValues captured by the template.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Border = WelneRel.Forms.Xaml.Border;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
    public partial class ClosetDetailsView : Border
    {
        /// <summary>
        /// parentValues is captured by the factory closure and reused every time the template
        /// creates a row.
        /// </summary>
        DataTemplate LoadDataTemplate(object[] parentValues)
        {
            // The factory runs once per instantiation, so each row gets its own layout, labels and
            // button rather than sharing views.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = ScaleThickness(new Thickness(25, 10, 0, 6))
                };

                var flipLabel = new MultiLabel();
                // The localized word and the ": " separator go into two separate values of the
                // same label.
                flipLabel.SetValue(MultiLabel.Value1Property, Localize("Flip"));
                flipLabel.SetValue(MultiLabel.Value2Property, ": ");
                flipLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                flipLabel.SetValue(Label.FontSizeProperty, Scale(10d));
                flipLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                layout.Children.Add(flipLabel);

                var completeLabel = new Label();
                completeLabel.SetValue(Label.TextProperty, Localize("Complete"));
                completeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                completeLabel.SetValue(Label.FontSizeProperty, Scale(10d));
                completeLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                layout.Children.Add(completeLabel);

                var collectButton = new AnimatedButton();
                var styleResource = new StaticResourceExtension { Key = "collectButton" };
                // The button and the layout are passed as targets ahead of the parent values, so
                // the "collectButton" key is resolved with the element chain in view.
                collectButton.Style = (Style)((IMarkupExtension)styleResource).ProvideValue(
                    CreateServices(parentValues, collectButton, layout, VisualElement.StyleProperty));
                collectButton.SetValue(Border.BorderRadiusProperty, Scale(8d));
                collectButton.SetValue(VisualElement.HeightRequestProperty, Scale(31d));
                collectButton.SetValue(VisualElement.WidthRequestProperty, Scale(72d));
                collectButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                collectButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                collectButton.SetValue(Button.TextProperty, Localize("Collect"));
                collectButton.SetValue(Button.FontSizeProperty, Scale(12d));
                var collectAction = new ActionExtension { Id = "This.Collect" };
                // The command gets the same target chain as the style, but with CommandProperty as
                // the property being set.
                ICommand collectCommand = ((IMarkupExtension<ICommand>)collectAction).ProvideValue(
                    CreateServices(parentValues, collectButton, layout, Button.CommandProperty));
                collectButton.SetValue(Button.CommandProperty, collectCommand);
                collectButton.SetValue(View.MarginProperty, ScaleThickness(new Thickness(25, 0, 0, 0)));
                layout.Children.Add(collectButton);

                return layout;
            });
        }

        static IServiceProvider CreateServices(object[] parentValues, object target, object parent, BindableProperty property)
        {
            // Index 0 holds the target, index 1 its parent, and the parent values follow from
            // index 2. With three parent values the array has five entries, and the copy fills
            // indices 2 to 4.
            var targets = new object[parentValues.Length + 2];
            Array.Copy(parentValues, 0, targets, 2, parentValues.Length);
            targets[0] = target;
            targets[1] = parent;

            var services = new XamlServiceProvider();
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targets, property));
            return services;
        }

        static string Localize(string id)
        {
            // The extension is asked for upper case, and no service provider is passed.
            return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null);
        }

        static double Scale(double value)
        {
            // Like Localize, this resolves its value with a null service provider, unlike the
            // style and command above.
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        static Thickness ScaleThickness(Thickness value)
        {
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }
    }
}
