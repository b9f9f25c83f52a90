/*
 * Builds in code the list cell for one agenda entry, doing by hand what a XAML page would do. The
 * cell is a ViewCell holding a bordered five-row grid with a check image, a title, a progress bar
 * with a "current / required" label, a description and a collect button. Every size and margin
 * passes through the Scaled helpers. Bindings, resources, the button text and the command come
 * from calling markup extensions' ProvideValue directly, each with a provider from
 * CreateServiceProvider that carries the target property and the element chain from target up to
 * this fragment. The button also receives whatever _particleView and _list hold when the cell is
 * built.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class AgendaFragment : MaskedContentView
    {
        /// <summary>
        /// Each call returns a new element tree. Apart from the looked-up resources and the two
        /// fragment fields handed to the button, cells share no elements.
        /// </summary>
        private ViewCell CreateAgendaItemCell()
        {
            var cell = new ViewCell();
            var border = new Border();
            var grid = new Grid();

            // The fixed height has to hold the three Auto rows, the 25 and 50 unit rows, four 5
            // unit row gaps, the grid margin and the border margin.
            cell.Height = Scaled(180d);

            border.Margin = ScaledThickness(new Thickness(10, 5, 10, 5));
            border.BackgroundColor = Color.White;
            border.SetValue(Border.BorderWidthProperty, Scaled(3d));
            border.SetValue(Border.BorderRadiusProperty, Scaled(6d));

            grid.Margin = new Thickness(5);
            grid.RowSpacing = 5d;
            // Rows 0 to 2 (spacer, title, progress) size to content. Row 3 (description) is fixed
            // at 25 scaled units and row 4 (button) at 50, which leaves room for the button's 40
            // unit height request.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = ScaledGridLength(new GridLength(25)) });
            grid.RowDefinitions.Add(new RowDefinition { Height = ScaledGridLength(new GridLength(50)) });
            // Column 0 sizes to the check image, column 1 takes all remaining width for text and
            // the button, and column 2 is a fixed 10 unit right gutter.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaledGridLength(new GridLength(10)) });

            var doneImage = new WelneRel.Forms.Xaml.Image();
            // Left in column 0 and spanning rows 0 to 3, so the image never reaches the button
            // row.
            Grid.SetRowSpan(doneImage, 4);
            doneImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("DoneCheck.png"));
            doneImage.Margin = ScaledThickness(new Thickness(5, 0));
            grid.Children.Add(doneImage);

            var titleLabel = new Label();
            // Title and description both use Id "This.TextKey" with Path "Value". Their only
            // difference is the "Description" Tag on the description binding.
            var titleBinding = new ElementExtension { Path = "Value", Id = "This.TextKey" };
            titleLabel.SetBinding(Label.TextProperty,
                ((IMarkupExtension<BindingBase>)titleBinding).ProvideValue(
                    CreateServiceProvider(Label.TextProperty, titleLabel, grid, border, cell)));
            titleLabel.FontSize = Scaled(18d);
            Grid.SetRow(titleLabel, 1);
            Grid.SetColumn(titleLabel, 1);
            // StaticResourceExtension searches the parent objects it is given and then the
            // application's resources. Appending this fragment to the chain lets lookups succeed
            // even though the cell is not yet attached to any page.
            titleLabel.TextColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "AgendaText" }).ProvideValue(
                CreateServiceProvider(Label.TextColorProperty, titleLabel, grid, border, cell));
            // The attached font property is stored as a nullable FontType, so the value is boxed
            // as FontType? rather than as a plain enum.
            titleLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
            titleLabel.Margin = ScaledThickness(new Thickness(0, 5, 0, 0));
            grid.Children.Add(titleLabel);

            var progressLayout = new StackLayout();
            Grid.SetColumn(progressLayout, 1);
            Grid.SetRow(progressLayout, 2);
            progressLayout.Spacing = 1d;

            var progressBar = new WelneRel.Forms.Xaml.ProgressBar();
            progressBar.BarColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "CollectButtonEnd" }).ProvideValue(
                CreateServiceProvider(WelneRel.Forms.Xaml.ProgressBar.BarColorProperty, progressBar, progressLayout, grid, border, cell));
            progressBar.EndBarColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "CollectButtonStart" }).ProvideValue(
                CreateServiceProvider(WelneRel.Forms.Xaml.ProgressBar.EndBarColorProperty, progressBar, progressLayout, grid, border, cell));
            progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.CornerRadiusProperty, Scaled(8d));
            progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.BorderWidthProperty, 0d);
            // The bar runs from 0 up to the bound Requirement, and its value is bound to
            // RequirementValue. The label below shows the same two members as text.
            progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.MinimumProperty, 0d);
            var maximumBinding = new ElementExtension { Path = "Value", Id = "This.Requirement" };
            progressBar.SetBinding(WelneRel.Forms.Xaml.ProgressBar.MaximumProperty,
                ((IMarkupExtension<BindingBase>)maximumBinding).ProvideValue(
                    CreateServiceProvider(WelneRel.Forms.Xaml.ProgressBar.MaximumProperty, progressBar, progressLayout, grid, border, cell)));
            progressBar.BackgroundColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "Opacity10" }).ProvideValue(
                CreateServiceProvider(VisualElement.BackgroundColorProperty, progressBar, progressLayout, grid, border, cell));
            Grid.SetColumn(progressBar, 1);
            Grid.SetRow(progressBar, 2);
            progressBar.HeightRequest = Scaled(10d);
            progressBar.HorizontalOptions = LayoutOptions.Fill;
            progressBar.VerticalOptions = LayoutOptions.Start;
            var valueBinding = new ElementExtension { Path = "Value", Id = "This.RequirementValue" };
            progressBar.SetBinding(WelneRel.Forms.Xaml.ProgressBar.ValueProperty,
                ((IMarkupExtension<BindingBase>)valueBinding).ProvideValue(
                    CreateServiceProvider(WelneRel.Forms.Xaml.ProgressBar.ValueProperty, progressBar, progressLayout, grid, border, cell)));
            progressLayout.Children.Add(progressBar);

            var requirementLabel = new MultiLabel();
            // Converter is a CLR property of the extension, not a bindable property. Its
            // PropertyInfo therefore serves as the target property for both converter lookups
            // below.
            var converterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter");
            var currentBinding = new ElementExtension { Path = "Value" };
            // The converter must be assigned before ProvideValue runs further down, because that
            // call is what produces the binding. For this lookup the extension object itself heads
            // the target chain.
            currentBinding.Converter = (IValueConverter)((IMarkupExtension)new StaticResourceExtension { Key = "numberCompactNoOperators" }).ProvideValue(
                CreateServiceProvider(converterProperty, currentBinding, requirementLabel, progressLayout, grid, border, cell));
            currentBinding.Id = "This.RequirementValue";
            requirementLabel.SetBinding(MultiLabel.Value1Property,
                ((IMarkupExtension<BindingBase>)currentBinding).ProvideValue(
                    CreateServiceProvider(MultiLabel.Value1Property, requirementLabel, progressLayout, grid, border, cell)));
            // A literal middle part, so the three values read in order: converted current value,
            // "/", converted requirement.
            requirementLabel.SetValue(MultiLabel.Value2Property, "/");
            var requiredBinding = new ElementExtension { Path = "Value" };
            requiredBinding.Converter = (IValueConverter)((IMarkupExtension)new StaticResourceExtension { Key = "numberCompactNoOperators" }).ProvideValue(
                CreateServiceProvider(converterProperty, requiredBinding, requirementLabel, progressLayout, grid, border, cell));
            requiredBinding.Id = "This.Requirement";
            requirementLabel.SetBinding(MultiLabel.Value3Property,
                ((IMarkupExtension<BindingBase>)requiredBinding).ProvideValue(
                    CreateServiceProvider(MultiLabel.Value3Property, requirementLabel, progressLayout, grid, border, cell)));
            requirementLabel.SetValue(Label.FontSizeProperty, Scaled(12d));
            requirementLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
            requirementLabel.TextColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "AgendaText" }).ProvideValue(
                CreateServiceProvider(Label.TextColorProperty, requirementLabel, progressLayout, grid, border, cell));
            progressLayout.Children.Add(requirementLabel);
            grid.Children.Add(progressLayout);

            var descriptionLabel = new Label();
            var descriptionBinding = new ElementExtension { Path = "Value", Tag = "Description", Id = "This.TextKey" };
            descriptionLabel.SetBinding(Label.TextProperty,
                ((IMarkupExtension<BindingBase>)descriptionBinding).ProvideValue(
                    CreateServiceProvider(Label.TextProperty, descriptionLabel, grid, border, cell)));
            descriptionLabel.FontSize = Scaled(12d);
            Grid.SetColumn(descriptionLabel, 1);
            Grid.SetRow(descriptionLabel, 3);
            descriptionLabel.VerticalTextAlignment = TextAlignment.Center;
            descriptionLabel.TextColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "AgendaText" }).ProvideValue(
                CreateServiceProvider(Label.TextColorProperty, descriptionLabel, grid, border, cell));
            descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
            grid.Children.Add(descriptionLabel);

            var collectButton = new AnimatedButton();
            collectButton.SetValue(WelneRel.Forms.Xaml.Button.TextProperty,
                ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Collect" }).ProvideValue(null));
            collectButton.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, Scaled(16d));
            Grid.SetRow(collectButton, 4);
            Grid.SetColumn(collectButton, 1);
            collectButton.HorizontalOptions = LayoutOptions.End;
            // This element id is the same fixed string in every cell created here.
            collectButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Agenda-Collect");
            // Values set directly on an element take precedence over Style setters, so the size,
            // colour and border values set around this line win over the style whatever their
            // order.
            collectButton.Style = (Style)((IMarkupExtension)new StaticResourceExtension { Key = "collectButton" }).ProvideValue(
                CreateServiceProvider(VisualElement.StyleProperty, collectButton, grid, border, cell));
            collectButton.WidthRequest = Scaled(120d);
            collectButton.HeightRequest = Scaled(40d);
            // The command the button fires comes from this extension, resolved against the button,
            // its parents and the fragment.
            var collectAction = new ActionExtension { Id = "This.Collect" };
            collectButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty,
                ((IMarkupExtension<ICommand>)collectAction).ProvideValue(
                    CreateServiceProvider(WelneRel.Forms.Xaml.Button.CommandProperty, collectButton, grid, border, cell)));
            collectButton.SetValue(Border.BorderRadiusProperty, 8d);
            collectButton.SetValue(Border.BorderWidthProperty, 0d);
            collectButton.BackgroundColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "DarkPurple" }).ProvideValue(
                CreateServiceProvider(VisualElement.BackgroundColorProperty, collectButton, grid, border, cell));
            collectButton.VerticalOptions = LayoutOptions.Start;
            // The button is handed the fragment's own particle view and list instances, not copies
            // made per cell.
            collectButton.ParticleView = _particleView;
            collectButton.ListView = _list;
            // Runs the shake animation once, without repeating.
            collectButton.SetValue(Animations.RepeatProperty, false);
            collectButton.SetValue(Animations.AnimationProperty, new AnimationType?(AnimationType.Shake));
            grid.Children.Add(collectButton);

            // The grid goes inside the border, and the border becomes the cell's whole view.
            border.Children.Add(grid);
            cell.View = border;
            return cell;
        }

        /// <summary>
        /// Targets are ordered from the target object outward through its parents. For example
        /// (titleLabel, grid, border, cell) becomes a five-item array with this fragment at index
        /// 4. Only IProvideValueTarget is registered, so extensions asking for any other service
        /// get nothing from this provider.
        /// </summary>
        private IServiceProvider CreateServiceProvider(object targetProperty, params object[] targets)
        {
            var objectAndParents = new object[targets.Length + 1];
            Array.Copy(targets, objectAndParents, targets.Length);
            objectAndParents[targets.Length] = this;

            var serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, targetProperty));
            return serviceProvider;
        }

        /// <summary>
        /// Creates a new ScaleExtension on each call and needs no service provider. ScaledThickness
        /// and ScaledGridLength below work the same way for their own types.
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
    }
}
