/*
 * Builds, in code, the row view used as a data template for booster items: a horizontal stack
 * holding a dotted line that shows an item's Id and Value, plus a small button with a plus image
 * that navigates forward to BoosterItemList. CreateBoosterItemTemplate wraps
 * CreateBoosterItemView, so every row that is realised gets its own fresh controls. Bindings and
 * the navigation command are obtained by calling markup extensions directly, with a service
 * provider whose value target is the control and its parent layout. Converters are looked up by
 * key, first in this view's resources and then in the application's.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoosterItemFragment : Xaml.MaskedContentView
    {
        public BoosterItemFragment()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The factory delegate runs once per template instantiation, so no control is shared
        /// between rows.
        /// </summary>
        internal DataTemplate CreateBoosterItemTemplate()
        {
            return new DataTemplate(CreateBoosterItemView);
        }

        private object CreateBoosterItemView()
        {
            var layout = new StackLayout
            {
                Spacing = 0d
            };
            // The whole row's IsVisible follows Value passed through the "equals" converter with
            // "1" as the parameter; if no converter is found under that key, the converter is
            // null.
            var visibleElement = new Xaml.ElementExtension
            {
                Path = "Value",
                Converter = FindConverter("equals"),
                ConverterParameter = "1",
                Id = "This.Visible"
            };
            layout.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(visibleElement, VisualElement.IsVisibleProperty, layout));
            layout.Orientation = StackOrientation.Horizontal;
            layout.Margin = ScaleThickness(new Thickness(10, 0));
            layout.HorizontalOptions = LayoutOptions.FillAndExpand;

            var line = new Xaml.DottedLine();
            var idElement = new Xaml.ElementExtension { Path = "Id" };
            // The targets list starts with the control being bound and is followed by the
            // enclosing layout, so the extension sees both the element and its parent.
            line.SetBinding(Xaml.DottedLine.LeftTextProperty, ProvideBinding(idElement, Xaml.DottedLine.LeftTextProperty, line, layout));
            var valueElement = new Xaml.ElementExtension { Path = "Value" };
            line.SetBinding(Xaml.DottedLine.RightTextProperty, ProvideBinding(valueElement, Xaml.DottedLine.RightTextProperty, line, layout));
            var colorElement = new Xaml.ElementExtension
            {
                Path = "Value",
                Converter = FindConverter("color"),
                Id = "This.Color"
            };
            line.SetBinding(Xaml.DottedLine.RightColorProperty, ProvideBinding(colorElement, Xaml.DottedLine.RightColorProperty, line, layout));
            line.VerticalOptions = LayoutOptions.Center;
            line.HorizontalOptions = LayoutOptions.FillAndExpand;
            layout.Children.Add(line);

            var addButton = new Xaml.Button
            {
                BackgroundColor = Color.Transparent
            };
            // The button's visibility uses the "notEquals" converter on the same Value, with no
            // converter parameter.
            var itemListElement = new Xaml.ElementExtension
            {
                Path = "Value",
                Converter = FindConverter("notEquals"),
                Id = "This.ValueItemList"
            };
            addButton.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(itemListElement, VisualElement.IsVisibleProperty, addButton, layout));
            addButton.Margin = ScaleThickness(new Thickness(5, -5, 0, 0));
            addButton.WidthRequest = Scale(18d);
            var navigate = new Xaml.NavigateExtension
            {
                Mode = Xaml.NavigationMode.Fragment,
                PassBindingContext = true,
                Type = typeof(BoosterItemList),
                Operation = Xaml.NavigationOperation.Forward
            };
            // SetValue is used here rather than SetBinding because the extension yields a ready
            // ICommand, not a binding.
            addButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(navigate, Xaml.Button.CommandProperty, addButton, layout));

            var plusImage = new Xaml.Image();
            // ImageSourceConverter turns the file name into an ImageSource, just as a string
            // attribute would be converted in XAML.
            plusImage.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("GreenPlus.png"));
            addButton.Children.Add(plusImage);
            layout.Children.Add(addButton);
            return layout;
        }

        /// <summary>
        /// The lookup checks the local Resources and then Application.Current.Resources, returning
        /// null when neither has the key; the cast throws InvalidCastException if the stored
        /// resource is not an IValueConverter.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (IValueConverter)value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return (IValueConverter)value;
            return null;
        }

        private static BindingBase ProvideBinding(Xaml.ElementExtension element, BindableProperty property, params object[] targets)
        {
            return ((IMarkupExtension<BindingBase>)element).ProvideValue(CreateServices(property, targets));
        }

        private static ICommand ProvideCommand(Xaml.NavigateExtension navigate, BindableProperty property, params object[] targets)
        {
            return ((IMarkupExtension<ICommand>)navigate).ProvideValue(CreateServices(property, targets));
        }

        /// <summary>
        /// Each call creates a new provider that holds only IProvideValueTarget, and targets must
        /// list the target object first, followed by its parents.
        /// </summary>
        private static XamlServiceProvider CreateServices(BindableProperty property, object[] targets)
        {
            var services = new XamlServiceProvider();
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targets, property));
            return services;
        }

        /// <summary>
        /// Both scale helpers pass a null service provider, so these extensions get no target
        /// information.
        /// </summary>
        private static Thickness ScaleThickness(Thickness value)
        {
            var scale = new Xaml.ScaleThicknessExtension { Value = value };
            return ((IMarkupExtension<Thickness>)scale).ProvideValue(null);
        }

        private static double Scale(double value)
        {
            var scale = new Xaml.ScaleExtension { Value = value };
            return ((IMarkupExtension<double>)scale).ProvideValue(null);
        }
    }
}
