/*
 * Builds, in code, the list cell for a mailer message: a horizontal row holding a gray tinted icon
 * and a dotted line that pairs an item's Id with its Value. Bindings and sizes come from calling
 * markup extensions directly instead of from XAML. Colors are looked up in the view's own
 * resources first, then the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
    public partial class MailerMessageFragment : Grid
    {
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(MailerMessageFragment));
        }

        /// <summary>
        /// Each call returns a new cell. Id feeds both the icon source (tagged "Icon") and the
        /// dotted line's left text, and Value feeds its right text.
        /// </summary>
        private ViewCell CreateMessageCell()
        {
            var root = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

            var icon = new TintedImage();
            icon.TintColor = GetResourceColor("Gray");
            icon.SetBinding(Image.SourceProperty, CreateBinding(new ElementExtension { Path = "Id", Tag = "Icon" }));
            icon.VerticalOptions = LayoutOptions.Center;
            icon.HorizontalOptions = LayoutOptions.Center;
            icon.HeightRequest = Scale(20d);
            icon.WidthRequest = Scale(20d);
            icon.Margin = ScaleThickness(new Thickness(10, 0, 0, 0));
            root.Children.Add(icon);

            var line = new DottedLine();
            line.BackgroundColor = GetResourceColor("Gray");
            line.SetBinding(DottedLine.LeftTextProperty, CreateBinding(new ElementExtension { Path = "Id" }));
            line.LeftColor = GetResourceColor("Gray");
            line.RightColor = GetResourceColor("Gray");
            line.SetBinding(DottedLine.RightTextProperty, CreateBinding(new ElementExtension { Path = "Value" }));
            line.Margin = ScaleThickness(new Thickness(5, 0, 10, 0));
            line.HorizontalOptions = LayoutOptions.FillAndExpand;
            line.VerticalOptions = LayoutOptions.Center;
            root.Children.Add(line);

            return new ViewCell { View = root };
        }

        private Color GetResourceColor(string key)
        {
            object value;
            // A key defined on this view wins over the application one. If neither dictionary has
            // the key, the application indexer throws.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (Color)value;
            return (Color)Application.Current.Resources[key];
        }

        private static BindingBase CreateBinding(ElementExtension extension)
        {
            // ProvideValue gets a null service provider, so the extension receives no target or
            // XAML context.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }

        private static double Scale(double value)
        {
            // Uses the same direct ProvideValue call as CreateBinding. Here it sets the icon's 20
            // by 20 size.
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }
    }
}
