/*
 * Builds the data template for one upgrade row and loads the view's own XAML at runtime. Each row
 * is a one-row, two-column grid holding an icon, a dotted line showing a name and a value, and a
 * bold label laid over both columns for the next level. Values go through markup extensions in
 * code. Scale extensions get no service provider. Binding and resource extensions get a provider
 * from CreateServiceProvider, carrying the target property, the chain of parent objects ending at
 * this view, and the row's own name scope.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class GearUpgradeItemView : Border
    {
        void __InitComponentRuntime()
        {
            // Fills this instance from the XAML tied to the GearUpgradeItemView type.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(GearUpgradeItemView));
        }

        DataTemplate CreateUpgradeItemTemplate()
        {
            // The template stores the factory method, not a built grid, so every item it creates
            // gets its own new elements, name scope and bindings.
            return new DataTemplate(CreateUpgradeItem);
        }

        object CreateUpgradeItem()
        {
            var grid = new Grid();
            var row = new RowDefinition();
            var iconColumn = new ColumnDefinition();
            var lineColumn = new ColumnDefinition();
            var icon = new WelneRel.Forms.Xaml.Image();
            var line = new DottedLine();
            var nextLevel = new Label();

            var iconBinding = new ElementExtension { Path = "Id", Tag = "Icon" };
            var nameBinding = new ElementExtension { Path = "Id" };
            var valueBinding = new ElementExtension { Path = "Value" };
            var nextLevelVisibleBinding = new ElementExtension { Path = "Value" };
            var nextLevelTextBinding = new ElementExtension { Path = "Value", Id = "This.NextLevel" };

            // The name scope must be attached to the elements before any binding is built below,
            // because the providers hand this same scope to the extensions.
            var nameScope = new NameScope();
            // Each created row gets its own name scope, shared by its elements and, through their
            // providers, its binding extensions, so lookups resolve within that row and never
            // against another row.
            foreach (BindableObject element in new BindableObject[]
            {
                grid, row, iconColumn, lineColumn, icon, line, nextLevel
            })
            {
                NameScope.SetNameScope(element, nameScope);
            }

            grid.ColumnSpacing = 0;

            // Scale extensions are called with a null provider, so they get no target object or
            // name scope.
            var rowHeight = new ScaleGridLengthExtension { Value = new GridLength(20) };
            row.Height = ((IMarkupExtension<GridLength>)rowHeight).ProvideValue(null);
            grid.RowDefinitions.Add(row);

            var iconWidth = new ScaleGridLengthExtension { Value = new GridLength(25) };
            iconColumn.Width = ((IMarkupExtension<GridLength>)iconWidth).ProvideValue(null);
            grid.ColumnDefinitions.Add(iconColumn);

            // A star width gives the dotted line all the width left after the fixed, scaled icon
            // column.
            lineColumn.Width = GridLength.Star;
            grid.ColumnDefinitions.Add(lineColumn);

            // The icon column holds the image, and both use the default column 0. Its binding uses
            // path Id with Tag "Icon", which sets it apart from the plain Id binding on the line's
            // left text.
            icon.SetBinding(Xamarin.Forms.Image.SourceProperty,
                ((IMarkupExtension<BindingBase>)iconBinding).ProvideValue(
                    CreateServiceProvider(Xamarin.Forms.Image.SourceProperty, nameScope, icon, grid)));
            var iconSize = new ScaleExtension { Value = 20d };
            icon.WidthRequest = ((IMarkupExtension<double>)iconSize).ProvideValue(null);
            icon.HorizontalOptions = LayoutOptions.End;
            grid.Children.Add(icon);

            // Column 1 is lineColumn, so the dotted line sits to the right of the icon.
            Grid.SetColumn(line, 1);
            line.SetBinding(DottedLine.LeftTextProperty,
                ((IMarkupExtension<BindingBase>)nameBinding).ProvideValue(
                    CreateServiceProvider(DottedLine.LeftTextProperty, nameScope, line, grid)));
            var lineMargin = new ScaleThicknessExtension { Value = new Thickness(5, 0, 30, 0) };
            line.Margin = ((IMarkupExtension<Thickness>)lineMargin).ProvideValue(null);
            line.BackgroundColor = Color.White;
            line.SetBinding(DottedLine.RightTextProperty,
                ((IMarkupExtension<BindingBase>)valueBinding).ProvideValue(
                    CreateServiceProvider(DottedLine.RightTextProperty, nameScope, line, grid)));
            line.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(line);

            // The label stays in row 0 and column 0 by default and spans both columns, so it
            // overlaps the icon and the line. Its end alignment and scaled TranslationY move it to
            // the right edge and slightly down.
            Grid.SetColumnSpan(nextLevel, 2);
            var notEquals = new StaticResourceExtension { Key = "notEquals" };
            // The converter is resolved for the Converter property of the binding extension, so
            // the extension itself leads the parent chain, followed by the label and the grid.
            nextLevelVisibleBinding.Converter = (IValueConverter)((IMarkupExtension)notEquals).ProvideValue(
                CreateServiceProvider(typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope,
                    nextLevelVisibleBinding, nextLevel, grid));
            nextLevelVisibleBinding.ConverterParameter = "0";
            nextLevelVisibleBinding.Id = "This.NextLevel";
            // Visibility and text both bind to path Value with Id "This.NextLevel". Visibility
            // also passes Value through the notEquals resource with parameter "0".
            nextLevel.SetBinding(VisualElement.IsVisibleProperty,
                ((IMarkupExtension<BindingBase>)nextLevelVisibleBinding).ProvideValue(
                    CreateServiceProvider(VisualElement.IsVisibleProperty, nameScope, nextLevel, grid)));
            nextLevel.SetBinding(Label.TextProperty,
                ((IMarkupExtension<BindingBase>)nextLevelTextBinding).ProvideValue(
                    CreateServiceProvider(Label.TextProperty, nameScope, nextLevel, grid)));
            var greenGradient = new StaticResourceExtension { Key = "GreenGradient" };
            // The resource is cast straight to Color, so a resource of any other type throws
            // InvalidCastException here.
            nextLevel.TextColor = (Color)((IMarkupExtension)greenGradient).ProvideValue(
                CreateServiceProvider(Label.TextColorProperty, nameScope, nextLevel, grid));
            nextLevel.HorizontalTextAlignment = TextAlignment.End;
            var fontSize = new ScaleExtension { Value = 12d };
            nextLevel.FontSize = ((IMarkupExtension<double>)fontSize).ProvideValue(null);
            var offset = new ScaleExtension { Value = 2d };
            nextLevel.TranslationY = ((IMarkupExtension<double>)offset).ProvideValue(null);
            // The value is boxed as a nullable FontType to match the type the attached property
            // expects.
            nextLevel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            grid.Children.Add(nextLevel);

            return grid;
        }

        /// <summary>
        /// Targets are given innermost first, and this view is added last. For example, (nextLevel,
        /// grid) becomes [nextLevel, grid, this], with length 2 + 1 = 3.
        /// </summary>
        IServiceProvider CreateServiceProvider(object targetProperty, INameScope nameScope, params object[] targets)
        {
            var parents = new object[targets.Length + 1];
            Array.Copy(targets, parents, targets.Length);
            parents[targets.Length] = this;

            var provider = new XamlServiceProvider();
            provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
            // The name scope service is registered under the INameScopeProvider interface, found
            // by name on NameScopeProvider.
            provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
            return provider;
        }
    }
}
