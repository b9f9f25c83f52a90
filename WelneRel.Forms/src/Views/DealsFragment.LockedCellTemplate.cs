/*
 * Builds in code the list cell for a locked deal: a ViewCell with a white-bordered, two-row grid
 * holding a white circle with a lock image, a bold name line and a kerned line showing the unlock
 * level. LoadDataTemplate creates each view, sets its values, then adds it to its parent, so the
 * view tree is finished only at the end. ProvideValue evaluates markup extensions against an
 * explicit chain of target, ancestors and this view. The Scale helpers run the scaling extensions
 * with no service provider. All ProvideValue calls for one cell share that cell's NameScope.
 */
using System;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using WelneRel.Core;

using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class DealsFragment : MaskedContentView
    {
        object LoadDataTemplate()
        {
            // A new scope per call, so name lookups for one cell are kept apart from those of any
            // other cell this method builds.
            var nameScope = new NameScope();
            var cell = new ViewCell();

            var border = new Border
            {
                Margin = ScaleThickness("15,0,15,7")
            };
            border.SetValue(Border.BorderWidthProperty, Scale(3d));
            border.SetValue(Border.BorderRadiusProperty, Scale(8d));
            border.SetValue(Border.BorderColorProperty, Color.White);
            // The resource lookup is given border and cell as its chain. ProvideValue then appends
            // this view, so the key can be resolved through this view's resources.
            border.BackgroundColor = (Color)ProvideValue(
                new StaticResourceExtension { Key = "DealsContactInactiveBackground" },
                nameScope,
                VisualElement.BackgroundColorProperty,
                border, cell);

            var grid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };
            // The first column is a scaled 70 units and holds the lock. The star column takes the
            // remaining width for the text. The last column is a scaled 45 units.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("70") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("45") });
            // Two default rows split the height. The name is end-aligned in the top row and the
            // unlock text is start-aligned in the bottom row, so the two lines meet at the middle.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            var lockGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // Spanning both rows keeps the centred lock in the middle of the whole cell, not only
            // the top row.
            Grid.SetRowSpan(lockGrid, 2);

            var lockCircle = new ShapeView
            {
                WidthRequest = Scale(53d),
                HeightRequest = Scale(53d),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            lockCircle.SetValue(ShapeView.FillColorProperty, Color.White);
            lockGrid.Children.Add(lockCircle);

            var lockImage = new global::WelneRel.Forms.Xaml.Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TranslationX = 1d
            };
            lockImage.SetValue(global::Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("GradientLock.png"));
            lockGrid.Children.Add(lockImage);

            grid.Children.Add(lockGrid);

            var nameLabel = new Label
            {
                Margin = ScaleThickness("10,0,0,0")
            };
            Grid.SetColumn(nameLabel, 1);
            // The views are not yet attached to their parents (grid joins border only later), so
            // the ancestry is passed explicitly, innermost first.
            nameLabel.SetBinding(Label.TextProperty, (BindingBase)ProvideValue(
                new ElementExtension { Id = "This.Id" },
                nameScope,
                Label.TextProperty,
                nameLabel, grid, border, cell));
            nameLabel.VerticalTextAlignment = TextAlignment.End;
            nameLabel.TextColor = Color.White;
            nameLabel.FontSize = Scale(16d);
            nameLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            grid.Children.Add(nameLabel);

            var unlockLabel = new KerningLabel();
            Grid.SetColumn(unlockLabel, 1);
            Grid.SetRow(unlockLabel, 1);
            unlockLabel.SetValue(KerningLabel.KerningProperty, 1d);
            unlockLabel.Margin = ScaleThickness("10,0,0,0");
            // Binds Value of the element found as This.UnlockLevel. The format string is the
            // localized UnlocksAt text in upper case, resolved once here with no service provider.
            var unlockBinding = new ElementExtension
            {
                Path = "Value",
                StringFormat = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "UnlocksAt" }).ProvideValue(null),
                Id = "This.UnlockLevel"
            };
            unlockLabel.SetBinding(Label.TextProperty, (BindingBase)ProvideValue(
                unlockBinding,
                nameScope,
                Label.TextProperty,
                unlockLabel, grid, border, cell));
            unlockLabel.VerticalTextAlignment = TextAlignment.Start;
            unlockLabel.TextColor = Color.White;
            unlockLabel.FontSize = Scale(10d);
            unlockLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            grid.Children.Add(unlockLabel);

            border.Children.Add(grid);
            // The finished border becomes the cell's single view, and the ViewCell is returned
            // typed as object.
            cell.View = border;
            return cell;
        }

        object ProvideValue(IMarkupExtension extension, INameScope nameScope, BindableProperty targetProperty, params object[] targetAndParents)
        {
            // For example, targets (nameLabel, grid, border, cell) give a five-element chain
            // ending with this DealsFragment.
            var chain = new object[targetAndParents.Length + 1];
            Array.Copy(targetAndParents, chain, targetAndParents.Length);
            chain[targetAndParents.Length] = this;

            var serviceProvider = new XamlServiceProvider();
            // The extension receives the chain and the target property through
            // IProvideValueTarget, and the shared scope through INameScopeProvider.
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(chain, targetProperty));
            serviceProvider.Add(typeof(INameScopeProvider), new NameScopeProvider { NameScope = nameScope });
            return extension.ProvideValue(serviceProvider);
        }

        static double Scale(double value)
        {
            // A null provider is passed, so only the extension's Value decides the scaled result.
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        static Thickness ScaleThickness(string value)
        {
            // The text is parsed with the invariant thickness converter first, so "15,0,15,7"
            // means left, top, right, bottom before scaling.
            var extension = new ScaleThicknessExtension
            {
                Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value)
            };
            return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
        }

        static GridLength ScaleGridLength(string value)
        {
            // The string is parsed to a GridLength before scaling, so "70" becomes an absolute
            // length of 70 that the extension then scales.
            var extension = new ScaleGridLengthExtension
            {
                Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value)
            };
            return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
        }
    }
}
