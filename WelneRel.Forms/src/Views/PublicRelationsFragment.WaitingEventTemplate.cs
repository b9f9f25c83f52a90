/*
 * Builds, in code, the row shown for a waiting run: a bordered two-row grid with an icon, an
 * upper-cased name, a converted run time and a localized waiting label. CreateWaitingRunView
 * assembles the tree. Sizes, margins and fixed column widths pass through the Scaled helpers.
 * Colors and the time converter come from FindTemplateResource. The icon, name and time are bound
 * through ElementBinding, which tells each ElementExtension its target object and property before
 * asking it for a binding. The waiting text is looked up once at build time rather than bound.
 */
using System;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views
{
    public partial class PublicRelationsFragment : MaskedContentView
    {
        /// <summary>
        /// Returns the border as the root, so callers get a single view that already holds the
        /// whole grid.
        /// </summary>
        private View CreateWaitingRunView()
        {
            var border = new Border();
            border.BackgroundColor = (Color)FindTemplateResource("WhiteOpacity10");
            border.BorderColor = (Color)FindTemplateResource("WhiteOpacity20");
            border.SetValue(Border.BorderWidthProperty, Scaled(2d));
            border.SetValue(Border.BorderRadiusProperty, Scaled(8d));
            border.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaledThickness(new Thickness(10, 10)));
            border.SetValue(View.MarginProperty, ScaledThickness(new Thickness(20, 8, 20, 0)));
            border.SetValue(VisualElement.HeightRequestProperty, Scaled(50d));

            // The grid has two rows and three columns: a fixed 60-unit icon column, a star text
            // column that takes the remaining width, and a fixed 80-unit status column, with both
            // fixed widths scaled.
            var grid = new Grid();
            grid.SetValue(Grid.RowSpacingProperty, 0d);
            grid.SetValue(Grid.ColumnSpacingProperty, 0d);
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            var iconColumn = new ColumnDefinition();
            iconColumn.SetValue(ColumnDefinition.WidthProperty, ScaledGridLength(new GridLength(60)));
            grid.ColumnDefinitions.Add(iconColumn);
            var textColumn = new ColumnDefinition();
            textColumn.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Star));
            grid.ColumnDefinitions.Add(textColumn);
            var statusColumn = new ColumnDefinition();
            statusColumn.SetValue(ColumnDefinition.WidthProperty, ScaledGridLength(new GridLength(80)));
            grid.ColumnDefinitions.Add(statusColumn);

            var icon = new WelneRel.Forms.Xaml.Image();
            icon.SetBinding(Xamarin.Forms.Image.SourceProperty,
                ElementBinding(new ElementExtension { Path = "Id", Tag = "Icon" }, icon, Xamarin.Forms.Image.SourceProperty));
            // No column is set, so the icon stays in column 0 and spans both rows, centered
            // vertically beside the name and time.
            icon.SetValue(Grid.RowSpanProperty, 2);
            icon.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            icon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            grid.Children.Add(icon);

            var nameLabel = new Label();
            // The same Id path that feeds the icon's Source feeds this text, upper-cased by the
            // extension.
            nameLabel.SetBinding(Label.TextProperty,
                ElementBinding(new ElementExtension { Path = "Id", ToUpper = true }, nameLabel, Label.TextProperty));
            nameLabel.SetValue(Grid.ColumnProperty, 1);
            nameLabel.SetValue(Label.FontSizeProperty, Scaled(14d));
            nameLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Italic));
            nameLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            nameLabel.SetValue(View.MarginProperty, ScaledThickness(new Thickness(10, 7, 0, 0)));
            // Aligning to the bottom of the top row keeps the name close to the time label in the
            // row below.
            nameLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.End);
            grid.Children.Add(nameLabel);

            var timeLabel = new Label();
            // Unlike the other bindings, this one sets Id as well as Path and runs the value
            // through the "time" converter resource before display.
            var timeBinding = new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)FindTemplateResource("time"),
                Id = "This.RunTime"
            };
            timeLabel.SetBinding(Label.TextProperty, ElementBinding(timeBinding, timeLabel, Label.TextProperty));
            timeLabel.SetValue(Grid.RowProperty, 1);
            timeLabel.SetValue(Grid.ColumnProperty, 1);
            timeLabel.SetValue(Label.FontSizeProperty, Scaled(10d));
            timeLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Black));
            timeLabel.SetValue(View.MarginProperty, ScaledThickness(new Thickness(10, 0, 0, 0)));
            grid.Children.Add(timeLabel);

            var waitingLabel = new Label();
            // ProvideValue is called with no service provider, so the localized string is fixed
            // when the view is built.
            waitingLabel.SetValue(Label.TextProperty,
                ((IMarkupExtension<string>)new LocalizeExtension { Id = "WorkoutWaiting" }).ProvideValue(null));
            waitingLabel.SetValue(Grid.ColumnProperty, 2);
            waitingLabel.SetValue(Grid.RowSpanProperty, 2);
            waitingLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            waitingLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            waitingLabel.SetValue(Label.FontSizeProperty, Scaled(12d));
            grid.Children.Add(waitingLabel);

            border.Children.Add(grid);
            return border;
        }

        /// <summary>
        /// Checks this view's own Resources first, so a local entry shadows an application-wide one
        /// with the same key; otherwise it reads Application.Current.Resources by indexer.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each Scaled helper calls its markup extension directly with a null service provider, so
        /// only Value drives the result.
        /// </summary>
        private static double Scaled(double value)
        {
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        private static Thickness ScaledThickness(Thickness value)
        {
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }

        private static GridLength ScaledGridLength(GridLength value)
        {
            return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
        }

        /// <summary>
        /// The provider registers the target object and its property as the value target, so the
        /// extension can tell which object and property the returned binding is for.
        /// </summary>
        private static BindingBase ElementBinding(ElementExtension extension, BindableObject target, BindableProperty property)
        {
            var services = new XamlServiceProvider();
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target }, property));
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(services);
        }
    }

}
