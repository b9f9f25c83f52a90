/*
 * Builds the row view for one booster item: a ViewCell holding a bordered three-column grid with
 * the item's icon, its upper-cased name and description, and a buy-and-use button that shows a
 * localized caption above a bolt icon and the cost. Sizes, paddings and radii go through the Scale
 * extensions, and bindings go through ElementExtension, before being applied. Colors, the button
 * style and the number converter are looked up by key through FindResource, which searches
 * parentValues first and the application resources last. LoadDataTemplate creates a fresh tree on
 * each call and returns it typed as object.
 */
using System;
using System.Linq;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
    public partial class BoosterItemFragment : MaskedContentView
    {
        private sealed partial class ItemTemplate
        {
            /// <summary>
            /// Creates each parent before its children and attaches the assembled border tree to
            /// the cell only at the end, so no partial view is ever exposed. Each call returns new
            /// instances, so no view is shared between cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var viewCell1 = new Xamarin.Forms.ViewCell();

                var border1 = new Border();
                var scaleThicknessExtension1 = new ScaleThicknessExtension { Value = new Thickness(15, 2, 15, 2) };
                // Each extension is resolved at once with a null service provider, and the
                // returned value is assigned; nothing is deferred.
                border1.Margin = ((IMarkupExtension<Thickness>)scaleThicknessExtension1).ProvideValue(null);
                var scaleExtension1 = new ScaleExtension { Value = 10 };
                var cornerRadius1 = ((IMarkupExtension<double>)scaleExtension1).ProvideValue(null);
                border1.SetValue(Border.BorderRadiusProperty, cornerRadius1);
                var scaleExtension2 = new ScaleExtension { Value = 2 };
                var borderWidth1 = ((IMarkupExtension<double>)scaleExtension2).ProvideValue(null);
                border1.SetValue(Border.BorderWidthProperty, borderWidth1);
                // Both keys must resolve to Color values, because FindResource returns null on a
                // miss and null cannot be unboxed to the Color struct.
                border1.BackgroundColor = (Color)FindResource("Opacity30");
                border1.BorderColor = (Color)FindResource("GrayBorder");

                var grid1 = new Xamarin.Forms.Grid();
                var scaleThicknessExtension2 = new ScaleThicknessExtension { Value = new Thickness(5, 0, 5, 10) };
                grid1.Padding = ((IMarkupExtension<Thickness>)scaleThicknessExtension2).ProvideValue(null);
                grid1.VerticalOptions = LayoutOptions.Center;
                // Column layout: 0 is the 70-unit icon column, 1 has no Width and so keeps the
                // Xamarin.Forms default star size and fills what remains, and 2 is the 85-unit
                // button column.
                var scaleGridLengthExtension1 = new ScaleGridLengthExtension { Value = new GridLength(70) };
                var columnDefinition1 = new Xamarin.Forms.ColumnDefinition();
                columnDefinition1.Width = ((IMarkupExtension<GridLength>)scaleGridLengthExtension1).ProvideValue(null);
                grid1.ColumnDefinitions.Add(columnDefinition1);
                var columnDefinition2 = new Xamarin.Forms.ColumnDefinition();
                grid1.ColumnDefinitions.Add(columnDefinition2);
                var scaleGridLengthExtension2 = new ScaleGridLengthExtension { Value = new GridLength(85) };
                var columnDefinition3 = new Xamarin.Forms.ColumnDefinition();
                columnDefinition3.Width = ((IMarkupExtension<GridLength>)scaleGridLengthExtension2).ProvideValue(null);
                grid1.ColumnDefinitions.Add(columnDefinition3);

                var image1 = new Image();
                var elementExtension1 = new ElementExtension
                {
                    Tag = "Icon",
                    Path = "Id"
                };
                image1.SetBinding(Xamarin.Forms.Image.SourceProperty, ((IMarkupExtension<BindingBase>)elementExtension1).ProvideValue(null));
                // No Grid.SetColumn is called, so the icon sits in column 0.
                grid1.Children.Add(image1);

                var stackLayout1 = new Xamarin.Forms.StackLayout();
                Xamarin.Forms.Grid.SetColumn(stackLayout1, 1);
                var scaleExtension3 = new ScaleExtension { Value = 1 };
                stackLayout1.Spacing = ((IMarkupExtension<double>)scaleExtension3).ProvideValue(null);
                var scaleThicknessExtension3 = new ScaleThicknessExtension { Value = new Thickness(0, 10, 0, 0) };
                stackLayout1.Margin = ((IMarkupExtension<Thickness>)scaleThicknessExtension3).ProvideValue(null);

                var label1 = new Xamarin.Forms.Label();
                // This binds to the same Id path as the icon, with ToUpper set, so the title shows
                // that value in upper case.
                var elementExtension3 = new ElementExtension
                {
                    Path = "Id",
                    ToUpper = true
                };
                label1.SetBinding(Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<BindingBase>)elementExtension3).ProvideValue(null));
                var scaleExtension4 = new ScaleExtension { Value = 10 };
                label1.FontSize = ((IMarkupExtension<double>)scaleExtension4).ProvideValue(null);
                // Weight is set through the attached Fonts.FontTypeProperty rather than a Label
                // property.
                label1.SetValue(Fonts.FontTypeProperty, FontType.Bold);
                label1.TextColor = Color.White;
                stackLayout1.Children.Add(label1);

                var label2 = new Xamarin.Forms.Label();
                var elementExtension4 = new ElementExtension
                {
                    Path = "Id",
                    Tag = "Description"
                };
                label2.SetBinding(Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<BindingBase>)elementExtension4).ProvideValue(null));
                var scaleExtension5 = new ScaleExtension { Value = 9 };
                label2.FontSize = ((IMarkupExtension<double>)scaleExtension5).ProvideValue(null);
                label2.TextColor = (Color)FindResource("YellowGradient");
                stackLayout1.Children.Add(label2);
                grid1.Children.Add(stackLayout1);

                var buyAndUseButton1 = new BuyAndUseButton();
                var scaleExtension6 = new ScaleExtension { Value = 70 };
                buyAndUseButton1.WidthRequest = ((IMarkupExtension<double>)scaleExtension6).ProvideValue(null);
                var scaleExtension7 = new ScaleExtension { Value = 45 };
                buyAndUseButton1.HeightRequest = ((IMarkupExtension<double>)scaleExtension7).ProvideValue(null);
                Xamarin.Forms.Grid.SetColumn(buyAndUseButton1, 2);
                // The command is not taken from a binding here; it is resolved from
                // ActionExtension with the Id "This.BuyAndUse".
                var actionExtension2 = new ActionExtension { Id = "This.BuyAndUse" };
                var command1 = ((IMarkupExtension<System.Windows.Input.ICommand>)actionExtension2).ProvideValue(null);
                buyAndUseButton1.SetValue(Button.CommandProperty, command1);
                buyAndUseButton1.VerticalOptions = LayoutOptions.Center;
                buyAndUseButton1.HorizontalOptions = LayoutOptions.Center;
                // The button keeps a reference to the column-0 icon, so image1 must already exist
                // at this point. The same instance is both a grid child and the button's animation
                // target.
                buyAndUseButton1.ViewToAnimate = image1;
                var scaleExtension8 = new ScaleExtension { Value = 8 };
                var borderRadius2 = ((IMarkupExtension<double>)scaleExtension8).ProvideValue(null);
                buyAndUseButton1.SetValue(Border.BorderRadiusProperty, borderRadius2);
                buyAndUseButton1.SetValue(Button.PlaySoundProperty, SoundFile.UseItem);
                // The style is assigned last, but values set directly on the button above still
                // win over style setters for the same properties, as local values do in
                // Xamarin.Forms.
                buyAndUseButton1.Style = (Style)FindResource("purpleButton");

                var stackLayout2 = new Xamarin.Forms.StackLayout();
                stackLayout2.Spacing = 0;
                stackLayout2.HorizontalOptions = LayoutOptions.Center;
                stackLayout2.VerticalOptions = LayoutOptions.Center;

                var label3 = new Xamarin.Forms.Label();
                var localizeExtension1 = new LocalizeExtension
                {
                    Tag = "Get",
                    Id = "Use",
                    ToUpper = true
                };
                // The caption is resolved once and assigned as plain text, not bound, so it stays
                // fixed for the life of this cell.
                label3.Text = ((IMarkupExtension<string>)localizeExtension1).ProvideValue(null);
                var scaleExtension9 = new ScaleExtension { Value = 13 };
                label3.FontSize = ((IMarkupExtension<double>)scaleExtension9).ProvideValue(null);
                label3.SetValue(Fonts.FontTypeProperty, FontType.Italic);
                label3.TextColor = Color.White;
                stackLayout2.Children.Add(label3);

                var stackLayout3 = new Xamarin.Forms.StackLayout();
                stackLayout3.Spacing = 2;
                stackLayout3.Orientation = StackOrientation.Horizontal;
                stackLayout3.VerticalOptions = LayoutOptions.Center;
                stackLayout3.HorizontalOptions = LayoutOptions.Center;

                // The bolt icon comes from a fixed file name through ImageSourceConverter and does
                // not depend on item data.
                var image2 = new Image { Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("BoltIcon.png") };
                image2.HorizontalOptions = LayoutOptions.End;
                image2.VerticalOptions = LayoutOptions.Center;
                stackLayout3.Children.Add(image2);

                var label4 = new Xamarin.Forms.Label();
                var elementExtension5 = new ElementExtension
                {
                    Path = "Value"
                };
                // The 'as' cast means a missing key, or a resource that isn't a converter, leaves
                // Converter null instead of throwing.
                elementExtension5.Converter = FindResource("numberCompactNoOperators") as IValueConverter;
                // Converter and Id are set before ProvideValue is called below, so the binding is
                // produced from the fully configured extension.
                elementExtension5.Id = "This.Cost";
                label4.SetBinding(Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<BindingBase>)elementExtension5).ProvideValue(null));
                var scaleExtension10 = new ScaleExtension { Value = 12 };
                label4.FontSize = ((IMarkupExtension<double>)scaleExtension10).ProvideValue(null);
                label4.TextColor = Color.White;
                label4.HorizontalTextAlignment = TextAlignment.Center;
                stackLayout3.Children.Add(label4);

                stackLayout2.Children.Add(stackLayout3);
                // The button hosts its own content: the caption stacked above the horizontal
                // bolt-and-cost row.
                buyAndUseButton1.Children.Add(stackLayout2);
                grid1.Children.Add(buyAndUseButton1);
                border1.Children.Add(grid1);
                viewCell1.View = border1;
                return viewCell1;
            }

            /// <summary>
            /// Returns the first match for key. It checks the Resources of each VisualElement in
            /// parentValues in sequence order, then Application.Current.Resources. For example, if
            /// a page in parentValues and the application both define "GrayBorder", the page's
            /// value is returned.
            /// </summary>
            private object FindResource(string key)
            {
                // A null parentValues is treated as an empty array, so the lookup falls straight
                // through to application resources. Entries that are not VisualElements are
                // skipped.
                foreach (var element in (parentValues ?? new object[0]).OfType<VisualElement>())
                {
                    object value;
                    if (element.Resources != null && element.Resources.TryGetValue(key, out value))
                        return value;
                }

                object applicationValue;
                // Each link is checked, so a missing Application or resource dictionary yields
                // null rather than an exception.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out applicationValue))
                    return applicationValue;

                // On a miss, callers react differently: the Color casts throw, the Style cast
                // gives a null style, and the converter lookup leaves Converter null.
                return null;
            }
        }
    }
}
