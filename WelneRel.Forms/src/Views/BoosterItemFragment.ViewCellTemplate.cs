/*
 * Builds the list cell for a booster item in code: a bordered three-column grid holding an icon, a
 * stack with the name and description, and a use button that shows a localized caption over a
 * compactly formatted value. Each element is created first, then configured, and then nested from
 * the inside out, so the border ends up as the cell's view. Sizes go through the scale helpers.
 * Resources, bindings and the command come from calling markup extensions directly. Each extension
 * gets a service provider built from its element's chain of parents and the one name scope
 * registered on the cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using System.Reflection;
using System.Windows.Input;
using System;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BoosterItemFragment : MaskedContentView
    {
        private ViewCell LoadBoosterItemTemplate()
        {
            var cell = new ViewCell();
            var border = new WelneRel.Forms.Xaml.Border();
            var grid = new Grid();
            var icon = new WelneRel.Forms.Xaml.Image();
            var textStack = new StackLayout();
            var nameLabel = new Label();
            var descriptionLabel = new Label();
            var useButton = new WelneRel.Forms.Xaml.Button();
            var buttonStack = new StackLayout();
            var useLabel = new Label();
            var valueLabel = new Label();
            var nameScope = new NameScope();
            // The scope is attached to the cell before any extension runs, so every service
            // provider built below shares this one scope.
            NameScope.SetNameScope(cell, nameScope);

            border.Margin = ScaleThickness(new Thickness(15, 2, 15, 2));
            border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(10d));
            border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(2d));
            border.BackgroundColor = (Color)ProvideResource("Opacity30", VisualElement.BackgroundColorProperty, nameScope, border, cell);
            border.BorderColor = (Color)ProvideResource("GrayBorder", WelneRel.Forms.Xaml.Border.BorderColorProperty, nameScope, border, cell);

            grid.Padding = ScaleThickness(new Thickness(5, 0, 5, 10));
            grid.VerticalOptions = LayoutOptions.Center;
            // The columns are a scaled 70 for the icon, the remaining default-width column for the
            // text, and a scaled 85 for the button.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(70)) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(85)) });

            var iconSource = new ElementExtension { Tag = "Icon", Path = "Id" };
            // Targets are listed from the element outward to the cell; CreateServiceProvider
            // appends this fragment, so the parent chain here is icon, grid, border, cell,
            // fragment.
            icon.SetBinding(Xamarin.Forms.Image.SourceProperty, ProvideBinding(iconSource, Xamarin.Forms.Image.SourceProperty, nameScope, icon, grid, border, cell));
            icon.WidthRequest = Scale(45d);
            icon.VerticalOptions = LayoutOptions.Center;
            icon.HorizontalOptions = LayoutOptions.Center;
            grid.Children.Add(icon);

            Grid.SetColumn(textStack, 1);
            textStack.Spacing = Scale(1d);
            textStack.Margin = ScaleThickness(new Thickness(0, 10, 0, 0));

            var nameText = new ElementExtension { Path = "Id", ToUpper = true };
            nameLabel.SetBinding(Label.TextProperty, ProvideBinding(nameText, Label.TextProperty, nameScope, nameLabel, textStack, grid, border, cell));
            nameLabel.FontSize = Scale(10d);
            nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            nameLabel.TextColor = Color.White;
            textStack.Children.Add(nameLabel);

            var descriptionText = new ElementExtension { Path = "Id", Tag = "Description" };
            descriptionLabel.SetBinding(Label.TextProperty, ProvideBinding(descriptionText, Label.TextProperty, nameScope, descriptionLabel, textStack, grid, border, cell));
            descriptionLabel.FontSize = Scale(9d);
            descriptionLabel.TextColor = (Color)ProvideResource("YellowGradient", Label.TextColorProperty, nameScope, descriptionLabel, textStack, grid, border, cell);
            textStack.Children.Add(descriptionLabel);
            grid.Children.Add(textStack);

            Grid.SetColumn(useButton, 2);
            useButton.HorizontalOptions = LayoutOptions.Center;
            useButton.VerticalOptions = LayoutOptions.Center;
            var useAction = new ActionExtension { Id = "This.Use" };
            // The command comes from calling ProvideValue on the action extension directly, with
            // the button's CommandProperty as the target property, and is then assigned through
            // SetValue.
            ICommand useCommand = ((IMarkupExtension<ICommand>)useAction).ProvideValue(CreateServiceProvider(WelneRel.Forms.Xaml.Button.CommandProperty, nameScope, useButton, grid, border, cell));
            useButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, useCommand);
            useButton.SetValue(WelneRel.Forms.Xaml.Button.PlaySoundProperty, SoundFile.UseItem);
            useButton.WidthRequest = Scale(70d);
            useButton.HeightRequest = Scale(45d);
            // This radius is a literal 8, not passed through Scale like the border's radius above.
            useButton.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, 8d);
            useButton.Style = (Style)ProvideResource("purpleButton", VisualElement.StyleProperty, nameScope, useButton, grid, border, cell);

            buttonStack.Spacing = 0d;
            buttonStack.HorizontalOptions = LayoutOptions.Center;
            buttonStack.VerticalOptions = LayoutOptions.Center;

            var useText = new LocalizeExtension { ToUpper = true, Id = "Use" };
            // A null service provider is passed, so the caption is set once as a plain string
            // rather than bound.
            useLabel.Text = ((IMarkupExtension<string>)useText).ProvideValue(null);
            useLabel.FontSize = Scale(14d);
            useLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            useLabel.TextColor = Color.White;
            buttonStack.Children.Add(useLabel);

            var valueText = new ElementExtension { Path = "Value" };
            // The target object for this lookup is the extension itself, not a bindable element,
            // so the Converter PropertyInfo of the binding extension type serves as the target
            // property.
            PropertyInfo converterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter");
            valueText.Converter = (IValueConverter)ProvideResource("numberCompactNoOperators", converterProperty, nameScope, valueText, valueLabel, buttonStack, useButton, grid, border, cell);
            valueText.Id = "This";
            // The value label binds Path "Value" with Id "This" and uses the converter resolved
            // above.
            valueLabel.SetBinding(Label.TextProperty, ProvideBinding(valueText, Label.TextProperty, nameScope, valueLabel, buttonStack, useButton, grid, border, cell));
            valueLabel.FontSize = Scale(12d);
            valueLabel.TextColor = Color.White;
            valueLabel.HorizontalTextAlignment = TextAlignment.Center;
            buttonStack.Children.Add(valueLabel);

            // This final assembly nests the button stack in the button, the button in the grid,
            // the grid in the border, and sets the border as the cell's view.
            useButton.Children.Add(buttonStack);
            grid.Children.Add(useButton);
            border.Children.Add(grid);
            cell.View = border;
            return cell;
        }

        /// <summary>
        /// Each scale helper wraps its value in the matching scale extension and calls ProvideValue
        /// with no service provider, so these helpers need no instance and no target.
        /// </summary>
        private static double Scale(double value)
        {
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        private static Thickness ScaleThickness(Thickness value)
        {
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }

        private static GridLength ScaleGridLength(GridLength value)
        {
            return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
        }

        /// <summary>
        /// Resolves a keyed static resource through StaticResourceExtension and returns it untyped;
        /// callers cast it to Color, Style or IValueConverter according to the property they fill.
        /// </summary>
        private object ProvideResource(string key, object targetProperty, INameScope nameScope, params object[] targets)
        {
            var resource = new StaticResourceExtension { Key = key };
            return ((IMarkupExtension)resource).ProvideValue(CreateServiceProvider(targetProperty, nameScope, targets));
        }

        /// <summary>
        /// Turns an element extension into a binding, giving it the same parent chain and name
        /// scope as resource lookups.
        /// </summary>
        private BindingBase ProvideBinding(ElementExtension extension, object targetProperty, INameScope nameScope, params object[] targets)
        {
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(targetProperty, nameScope, targets));
        }

        /// <summary>
        /// The service provider supplies two services: a value-target provider carrying the parent
        /// chain and the target property, and a name-scope provider.
        /// </summary>
        private IServiceProvider CreateServiceProvider(object targetProperty, INameScope nameScope, params object[] targets)
        {
            // The array is one slot longer than the targets so the fragment fits at the end; for
            // example, four targets give five entries with this fragment at index 4.
            var parents = new object[targets.Length + 1];
            Array.Copy(targets, parents, targets.Length);
            parents[targets.Length] = this;

            var provider = new XamlServiceProvider();
            provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
            // The name-scope provider is registered under its interface named INameScopeProvider,
            // which is found by name on the NameScopeProvider type.
            provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
            return provider;
        }
    }
}
