/*
 * Builds the rate-the-app prompt in code: a bordered grid with an icon, a bound title, a localized
 * message and a row holding "Not Now" and "Sure" buttons. Each property value comes from calling a
 * markup extension directly (scaling, localization, static resources, element bindings, actions).
 * Extensions that need context get a service provider from Provider. That provider carries the
 * target property, the chain from the target element up through its ancestors to this fragment,
 * and the one name scope registered on the border. Every element is configured before it is added
 * to its parent, and the finished border is returned.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class ChatterFragment : Grid
    {
        /// <summary>
        /// The result is the outer border, returned as object. Each Provider call lists the element
        /// being set first, then its ancestors out to border, so lookups by the extension can walk
        /// that chain.
        /// </summary>
        private object LoadRateAppTemplate()
        {
            var border = new Xaml.Border();
            var grid = new Grid();
            var icon = new Image();
            var title = new Label();
            var message = new Label();
            var buttons = new StackLayout();
            var notNowButton = new Xaml.Button();
            var notNowLabel = new Label();
            var sureButton = new Xaml.Button();
            var sureLabel = new Label();
            var scope = new NameScope();
            // The scope is attached to the root border, and the same instance goes into every
            // provider, so name lookups made by the extensions resolve within this template.
            NameScope.SetNameScope(border, scope);

            // "20,2" parses as 20 left and right and 2 top and bottom, and ScaleThickness then
            // scales those values.
            border.Margin = ScaleThickness("20,2");
            border.BackgroundColor = Color.White;
            border.BorderColor = (Color)Resource("ProgressBarBorderPurple", Provider(scope, Xaml.Border.BorderColorProperty, border));
            border.SetValue(Xaml.Border.BorderWidthProperty, Scale(3));
            border.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));

            grid.Margin = ScaleThickness("10,10");
            // Column 0 holds the icon and is sized to its content, while column 1 takes the rest.
            // The two star rows share the leftover height 1:3 between title and message, and the
            // last row fits the buttons.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Icon
            icon.SetBinding(Image.SourceProperty, ElementBinding("Icon", Provider(scope, Image.SourceProperty, icon, grid, border)));
            // The icon sets no row or column, so it sits at row 0, column 0 and spans the title
            // and message rows.
            Grid.SetRowSpan(icon, 2);
            icon.VerticalOptions = LayoutOptions.Start;
            icon.HorizontalOptions = LayoutOptions.Center;
            icon.HeightRequest = Scale(70);
            icon.WidthRequest = Scale(70);
            grid.Children.Add(icon);

            // A null tag leaves the extension's Tag unset, whereas the icon binding passes "Icon".
            title.SetBinding(Label.TextProperty, ElementBinding(null, Provider(scope, Label.TextProperty, title, grid, border)));
            title.FontSize = Scale(16);
            Grid.SetColumn(title, 1);
            title.TextColor = (Color)Resource("BlueText", Provider(scope, Label.TextColorProperty, title, grid, border));
            grid.Children.Add(title);

            // false keeps the localized text's casing, while both button labels pass true to
            // upper-case theirs.
            message.Text = Localize("RateMeChatter", false);
            message.FontSize = Scale(16);
            Grid.SetRow(message, 1);
            Grid.SetColumn(message, 1);
            message.TextColor = (Color)Resource("Gray", Provider(scope, Label.TextColorProperty, message, grid, border));
            grid.Children.Add(message);

            Grid.SetRow(buttons, 2);
            Grid.SetColumn(buttons, 1);
            buttons.Orientation = StackOrientation.Horizontal;
            buttons.HorizontalOptions = LayoutOptions.End;
            buttons.VerticalOptions = LayoutOptions.FillAndExpand;

            // Not Now
            notNowButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(new Xaml.ActionExtension { Id = "This.NotNow" }, Provider(scope, Xaml.Button.CommandProperty, notNowButton, buttons, grid, border)));
            notNowButton.WidthRequest = Scale(60);
            notNowButton.HeightRequest = Scale(30);
            notNowButton.BackgroundColor = Color.Transparent;
            // The border width and radius go through SetValue with the Border properties, and the
            // button then shows the BlueText border.
            notNowButton.SetValue(Xaml.Border.BorderWidthProperty, Scale(3));
            notNowButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));
            notNowButton.BorderColor = (Color)Resource("BlueText", Provider(scope, Xaml.Border.BorderColorProperty, notNowButton, buttons, grid, border));
            notNowButton.Margin = ScaleThickness("0,0,10,0");

            notNowLabel.TextColor = (Color)Resource("BlueText", Provider(scope, Label.TextColorProperty, notNowLabel, notNowButton, buttons, grid, border));
            notNowLabel.Text = Localize("NotNow", true);
            notNowLabel.HorizontalTextAlignment = TextAlignment.Center;
            notNowLabel.VerticalTextAlignment = TextAlignment.Center;
            notNowLabel.FontSize = Scale(10);
            notNowLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
            notNowButton.Children.Add(notNowLabel);
            buttons.Children.Add(notNowButton);

            // Sure
            var sureAction = new Xaml.ActionExtension();
            // The Sure action's inner Command comes from OpenAppStoreExtension. Its target is the
            // reflected Command property of AsyncCommand, with sureAction as the target object. It
            // is set before sureAction itself is turned into the button's command.
            sureAction.Command = ProvideCommand(new Xaml.OpenAppStoreExtension(), Provider(scope, typeof(Xaml.AsyncCommand).GetProperty("Command"), sureAction, sureButton, buttons, grid, border));
            sureAction.Id = "This.Sure";
            sureButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(sureAction, Provider(scope, Xaml.Button.CommandProperty, sureButton, buttons, grid, border)));
            sureButton.WidthRequest = Scale(60);
            sureButton.HeightRequest = Scale(30);
            // Unlike Not Now, this button is filled with BlueText with a white label and sets no
            // border width.
            sureButton.BackgroundColor = (Color)Resource("BlueText", Provider(scope, VisualElement.BackgroundColorProperty, sureButton, buttons, grid, border));
            sureButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));
            sureButton.BorderColor = (Color)Resource("BlueText", Provider(scope, Xaml.Border.BorderColorProperty, sureButton, buttons, grid, border));
            sureButton.Margin = ScaleThickness("0,0,10,0");

            sureLabel.TextColor = Color.White;
            sureLabel.Text = Localize("Sure", true);
            sureLabel.HorizontalTextAlignment = TextAlignment.Center;
            sureLabel.VerticalTextAlignment = TextAlignment.Center;
            sureLabel.FontSize = Scale(10);
            sureLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
            sureButton.Children.Add(sureLabel);
            buttons.Children.Add(sureButton);

            grid.Children.Add(buttons);
            border.Children.Add(grid);
            return border;
        }

        private IServiceProvider Provider(INameScope scope, object targetProperty, params object[] objectAndParents)
        {
            // The target chain gets this fragment appended last. For example, (title, grid,
            // border) becomes [title, grid, border, this].
            var values = new object[objectAndParents.Length + 1];
            Array.Copy(objectAndParents, values, objectAndParents.Length);
            values[objectAndParents.Length] = this;
            var provider = new XamlServiceProvider();
            provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, targetProperty));
            // The service key is the INameScopeProvider interface, found by name on the
            // NameScopeProvider type.
            provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = scope });
            return provider;
        }

        private static Thickness ScaleThickness(string value)
        {
            // The invariant string goes through ThicknessTypeConverter: one value is uniform, two
            // are horizontal,vertical, and four are left,top,right,bottom. The extension then
            // scales that Thickness without a service provider.
            var extension = new Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
            return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
        }

        private static string Localize(string id, bool toUpper)
        {
            var extension = new Xaml.LocalizeExtension();
            // ToUpper is only assigned when true, otherwise it keeps the extension's default.
            if (toUpper)
                extension.ToUpper = true;
            extension.Id = id;
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }

        private static object Resource(string key, IServiceProvider provider)
        {
            var extension = new StaticResourceExtension { Key = key };
            // StaticResourceExtension needs the provider to locate the keyed resource. It returns
            // object, which callers cast to Color.
            return ((IMarkupExtension)extension).ProvideValue(provider);
        }

        private static BindingBase ElementBinding(string tag, IServiceProvider provider)
        {
            var extension = new Xaml.ElementExtension();
            if (tag != null)
                extension.Tag = tag;
            // Every binding built here reads path "Value" from the element identified by
            // "This.FromID", and only the tag differs.
            extension.Path = "Value";
            extension.Id = "This.FromID";
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(provider);
        }

        private static ICommand ProvideCommand(object extension, IServiceProvider provider)
        {
            // The cast requires the extension to implement IMarkupExtension<ICommand>; otherwise
            // it throws InvalidCastException.
            return ((IMarkupExtension<ICommand>)extension).ProvideValue(provider);
        }
    }
}
