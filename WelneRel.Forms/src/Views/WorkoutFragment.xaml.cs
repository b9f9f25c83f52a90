/*
 * Builds the visual tree for one list cell: a bordered card holding a two-row, three-column grid
 * with a bound icon, a bound upper-case exercise label, a localized caption and a collect button.
 * LoadDataTemplate creates every object anew on each call, gives them one shared name scope, sets
 * their properties, nests the children and returns the ViewCell. Markup extensions that need
 * context go through StaticResource or CreateServiceProvider, which package the target-and-parent
 * chain, the name scope, namespace prefixes and a line/position pair. Sizes and localized strings
 * go through Scaled, which passes no provider at all.
 */
using System;
using System.Reflection;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class WorkoutFragment : Grid, INotificationHolder
    {
        private sealed partial class CollectCellTemplate
        {
            /// <summary>
            /// Returns the ViewCell typed as object. Layout: the icon sits in column 0 across both
            /// rows, the two labels are stacked in column 1, and the button sits in column 2 across
            /// both rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var imageSource = new Forms.Xaml.ElementExtension();
                var exerciseText = new Forms.Xaml.ElementExtension();
                var row1 = new RowDefinition();
                var row2 = new RowDefinition();
                var column1 = new ColumnDefinition();
                var column2 = new ColumnDefinition();
                var column3 = new ColumnDefinition();
                var image = new Forms.Xaml.Image();
                var label1 = new Label();
                var label2 = new Label();
                var animatedButton = new Forms.Xaml.AnimatedButton();
                var grid3 = new Grid();
                var card = new Forms.Xaml.Border();
                var cell = new ViewCell();
                var nameScope = new NameScope();
                // Every element, including the row and column objects, shares one
                // NameScope. Lookups from any element of this cell then see the same names, and a
                // new element that is left out of this array gets no scope.
                foreach (var item in new BindableObject[] { cell, card, grid3, row1, row2, column1, column2, column3, image, label1, label2, animatedButton })
                {
                    NameScope.SetNameScope(item, nameScope);
                }

                // With two values the converter sets left and right from the first and top and
                // bottom from the second, so "15, 2.5" gives 15 on each side and 2.5 above and
                // below, before scaling.
                card.Margin = Scaled<Thickness>(new Forms.Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("15, 2.5") });
                // The parent array lists the target first and then its ancestors, so the resource
                // lookup can search upward from the card through the cell and then through
                // whatever CreateServiceProvider appends.
                card.BackgroundColor = (Color)StaticResource("WhiteOpacity10", new object[] { card, cell }, VisualElement.BackgroundColorProperty, nameScope, 117, 65);
                card.BorderColor = (Color)StaticResource("WhiteOpacity20", new object[] { card, cell }, Forms.Xaml.Border.BorderColorProperty, nameScope, 117, 115);
                card.HeightRequest = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 55d });
                card.SetValue(Forms.Xaml.Border.BorderWidthProperty, Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 2d }));
                card.SetValue(Forms.Xaml.Border.BorderRadiusProperty, Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 8d }));
                card.Padding = Scaled<Thickness>(new Forms.Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("10,10") });

                grid3.RowSpacing = 0d;
                grid3.ColumnSpacing = 0d;
                grid3.RowDefinitions.Add(row1);
                grid3.RowDefinitions.Add(row2);
                // Column widths are a scaled 32 for the icon, a star column that takes the
                // remaining width for the labels, and a scaled 80 for the button.
                column1.Width = Scaled<GridLength>(new Forms.Xaml.ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("32") });
                grid3.ColumnDefinitions.Add(column1);
                column2.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*");
                grid3.ColumnDefinitions.Add(column2);
                column3.Width = Scaled<GridLength>(new Forms.Xaml.ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("80") });
                grid3.ColumnDefinitions.Add(column3);

                imageSource.Path = "Value";
                imageSource.Tag = "ExerciseComplexityIcon";
                imageSource.Id = "This.ExerciseComplexity";
                // The binding comes from the extension itself, given a provider whose target is
                // the image and whose ancestors are grid3, card and cell, in that order.
                image.SetBinding(Xamarin.Forms.Image.SourceProperty, ((IMarkupExtension<BindingBase>)imageSource).ProvideValue(
                    CreateServiceProvider(new object[] { image, grid3, card, cell }, Xamarin.Forms.Image.SourceProperty, nameScope, 128, 28)));
                // No Grid.SetColumn call is made, so the image stays in column 0; spanning both
                // rows lets Center align it against the full card height.
                Grid.SetRowSpan(image, 2);
                image.HeightRequest = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 25d });
                image.WidthRequest = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 25d });
                image.VerticalOptions = LayoutOptions.Center;
                image.HorizontalOptions = LayoutOptions.End;
                grid3.Children.Add(image);

                exerciseText.Path = "Value";
                exerciseText.ToUpper = true;
                exerciseText.Id = "This.ExerciseId";
                // The same extension type is used as for the icon, here with ToUpper set and no
                // Tag.
                label1.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)exerciseText).ProvideValue(
                    CreateServiceProvider(new object[] { label1, grid3, card, cell }, Label.TextProperty, nameScope, 129, 24)));
                Grid.SetColumn(label1, 1);
                label1.FontSize = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 14d });
                label1.SetValue(Forms.Xaml.Fonts.FontTypeProperty, (Forms.Xaml.FontType?)Forms.Xaml.FontType.Italic);
                label1.HorizontalTextAlignment = TextAlignment.Start;
                // A four-value Thickness is left, top, right, bottom, so this gives 10 on the left
                // and 7 on top. Together with VerticalTextAlignment End, the label text sits at
                // the bottom of row 0, just above the caption.
                label1.Margin = Scaled<Thickness>(new Forms.Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("10,7,0,0") });
                label1.VerticalTextAlignment = TextAlignment.End;
                grid3.Children.Add(label1);

                // Scaled passes a null provider, so this localized text is resolved once, without
                // any target object or name scope.
                label2.Text = Scaled<string>(new Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "WorkoutComplete" });
                Grid.SetRow(label2, 1);
                Grid.SetColumn(label2, 1);
                label2.FontSize = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 10d });
                label2.SetValue(Forms.Xaml.Fonts.FontTypeProperty, (Forms.Xaml.FontType?)Forms.Xaml.FontType.Black);
                label2.Margin = Scaled<Thickness>(new Forms.Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("10,0,0,0") });
                grid3.Children.Add(label2);

                // One array is reused for every provider on the button, so every lookup for it
                // sees the same target and ancestor chain.
                var buttonParents = new object[] { animatedButton, grid3, card, cell };
                animatedButton.SetValue(Forms.Xaml.Button.ElementIdProperty, "Workout-Collect");
                animatedButton.SetValue(Forms.Xaml.Button.ArrowRotateProperty, -90d);
                animatedButton.SetValue(Forms.Xaml.Button.ArrowTranslateXProperty, Scaled<double>(new Forms.Xaml.ScaleExtension { Value = -20d }));
                Grid.SetColumn(animatedButton, 2);
                Grid.SetRowSpan(animatedButton, 2);
                // The style is assigned first, and the values set directly afterwards take
                // precedence over any setters it has for the same properties.
                animatedButton.Style = (Style)StaticResource("collectButton", buttonParents, VisualElement.StyleProperty, nameScope, 131, 150);
                animatedButton.SetValue(Forms.Xaml.Border.BorderRadiusProperty, Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 8d }));
                animatedButton.HeightRequest = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 38d });
                animatedButton.WidthRequest = Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 68d });
                animatedButton.VerticalOptions = LayoutOptions.Center;
                animatedButton.HorizontalOptions = LayoutOptions.Center;
                var collect = new Forms.Xaml.ActionExtension { Id = "This.Collect" };
                // The command is produced by the extension with the button as the provider target.
                // The explicit cast selects the ICommand form of ProvideValue.
                animatedButton.SetValue(Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)collect).ProvideValue(
                    CreateServiceProvider(buttonParents, Forms.Xaml.Button.CommandProperty, nameScope, 132, 19)));
                animatedButton.SetValue(Forms.Xaml.Button.TextProperty, Scaled<string>(new Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Collect" }));
                animatedButton.SetValue(Forms.Xaml.Button.FontSizeProperty, Scaled<double>(new Forms.Xaml.ScaleExtension { Value = 12d }));
                // The reference is looked up by name through the scopes reachable from the button
                // and its ancestors. That includes the objects appended from parentValues, since
                // "_particleView" is not among the elements created here; if no scope holds the
                // name, the lookup fails.
                animatedButton.ParticleView = (Forms.Xaml.ParticleView)((IMarkupExtension)new ReferenceExtension { Name = "_particleView" }).ProvideValue(
                    CreateServiceProvider(buttonParents, Forms.Xaml.AnimatedButton.ParticleViewProperty, nameScope, 132, 125));
                animatedButton.ListView = (ListView)((IMarkupExtension)new ReferenceExtension { Name = "_exercises" }).ProvideValue(
                    CreateServiceProvider(buttonParents, Forms.Xaml.AnimatedButton.ListViewProperty, nameScope, 132, 168));
                animatedButton.SetValue(Forms.Xaml.Animations.RepeatProperty, false);
                animatedButton.SetValue(Forms.Xaml.Animations.AnimationProperty, (Forms.Xaml.AnimationType?)Forms.Xaml.AnimationType.Shake);
                grid3.Children.Add(animatedButton);

                card.Children.Add(grid3);
                cell.View = card;
                return cell;
            }

            /// <summary>
            /// Any extension built here gets no target, parent chain, name scope or line info.
            /// </summary>
            private static T Scaled<T>(IMarkupExtension<T> extension)
            {
                return extension.ProvideValue(null);
            }

            /// <summary>
            /// Wraps StaticResourceExtension so each resource lookup carries its own parent chain
            /// and line/position pair, built by CreateServiceProvider.
            /// </summary>
            private object StaticResource(string key, object[] targetAndParents, object property, NameScope nameScope, int line, int position)
            {
                var resource = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)resource).ProvideValue(CreateServiceProvider(targetAndParents, property, nameScope, line, position));
            }

            private IServiceProvider CreateServiceProvider(object[] targetAndParents, object property, NameScope nameScope, int line, int position)
            {
                // For example, the button's four-element chain plus parentValues of length n gives
                // 4 + n entries. The target stays at index 0, which SimpleValueTargetProvider
                // reports as TargetObject, followed by the ancestors in order.
                var values = new object[targetAndParents.Length + parentValues.Length];
                Array.Copy(targetAndParents, 0, values, 0, targetAndParents.Length);
                Array.Copy(parentValues, 0, values, targetAndParents.Length, parentValues.Length);

                var provider = new XamlServiceProvider();
                provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, property));
                // The service key is the interface type that NameScopeProvider implements under
                // that name, found by reflection, so extensions that ask for a name-scope provider
                // receive the cell's shared scope.
                provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                var namespaces = new XmlNamespaceResolver();
                // Prefixes map to the XAML namespaces the type resolver may need. The "welnerel" and
                // "views" prefixes resolve against the assembly that holds CollectCellTemplate.
                namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
                namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
                namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
                // Prefixes whose mapping names no assembly resolve against this assembly, the one
                // that contains CollectCellTemplate.
                provider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(CollectCellTemplate).GetTypeInfo().Assembly));
                // The line and position handed in by each caller are attached here, so errors
                // raised inside ProvideValue can carry that position.
                provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, position)));
                return provider;
            }
        }
    }
}
