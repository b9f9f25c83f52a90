/*
 * Builds, in code, the row template for a list: a ViewCell holding a white, rounded, bordered card
 * laid out as a three-column grid. The columns hold a tinted icon, a title and description, and a
 * "use" button that shows a localized caption and a compact number. Every bound value comes from
 * an ElementExtension on the "Id" or "Value" path, and every size passes through a scale
 * extension. Colors and the converter come from FindResource, which checks parentValues elements
 * first and then the application's resources, and throws if neither has the key.
 */
using System;
using System.Collections.Generic;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class BankingItemsFragment : MaskedContentView
    {
        private sealed partial class UseRowTemplate
        {
            /// <summary>
            /// Creates a fresh view tree on each call, adding children from the inside out and
            /// assigning the finished border to the cell last.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var border = new Border
                {
                    Margin = ScaleThickness(new Thickness(0, 3, 0, 3)),
                    Padding = ScaleThickness(new Thickness(10, 10, 10, 10)),
                    BackgroundColor = Color.White,
                    BorderColor = (Color)FindResource("Opacity20")
                };
                // The corner radius and stroke width are set through SetValue with scaled values,
                // alongside the scaled margin and padding above.
                border.SetValue(Border.BorderRadiusProperty, Scale(10));
                border.SetValue(Border.BorderWidthProperty, Scale(4));

                // The first and last columns have fixed scaled widths of 70 and 85, and the
                // default middle column takes whatever width is left.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            Width = ScaleGridLength(new GridLength(70))
                        },
                        new ColumnDefinition (),
                        new ColumnDefinition
                        {
                            Width = ScaleGridLength(new GridLength(85))
                        }
                    }
                };

                // No Grid.SetColumn call is made here, so the icon stays in column 0.
                var icon = new TintedImage();
                // The icon, title and description all bind to the same "Id" path and differ only
                // in Tag or ToUpper.
                icon.SetBinding(Xamarin.Forms.Image.SourceProperty, Bind(new ElementExtension
                {
                    Path = "Id",
                    Tag = "Icon"
                }));
                icon.TintColor = (Color)FindResource("Gray");
                grid.Children.Add(icon);

                var textStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center
                };
                // Puts the text in the flexible middle column, between the icon and the button.
                Grid.SetColumn(textStack, 1);

                var titleLabel = new Label
                {
                    FontSize = Scale(12),
                    TextColor = (Color)FindResource("DarkGrayText")
                };
                titleLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
                {
                    Path = "Id",
                    ToUpper = true
                }));
                // The font type is set as a nullable FontType value through the attached Fonts
                // property.
                titleLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
                textStack.Children.Add(titleLabel);

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
                {
                    Path = "Id",
                    Tag = "Description"
                }));
                descriptionLabel.TextColor = (Color)FindResource("DarkGrayText");
                descriptionLabel.FontSize = Scale(10);
                textStack.Children.Add(descriptionLabel);

                grid.Children.Add(textStack);

                // The scaled width request of 80 leaves a little room inside the 85-wide third
                // column.
                var useButton = new WelneRel.Forms.Xaml.Button
                {
                    WidthRequest = Scale(80),
                    HeightRequest = Scale(45),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(useButton, 2);
                // The command is produced once from ActionExtension "This.Use" with a null service
                // provider, so the button gets a fixed command rather than a binding.
                useButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty,
                    ((Xamarin.Forms.Xaml.IMarkupExtension<System.Windows.Input.ICommand>)new ActionExtension
                    {
                        Id = "This.Use"
                    }).ProvideValue(null));
                useButton.SetValue(Border.BorderRadiusProperty, Scale(8));
                useButton.BorderColor = (Color)FindResource("DarkPurple");
                useButton.BackgroundColor = (Color)FindResource("DarkPurple");
                useButton.SetValue(WelneRel.Forms.Xaml.Button.PlaySoundProperty, SoundFile.UseItem);

                // Zero spacing keeps the caption and the value label directly on top of each other
                // inside the button.
                var buttonStack = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                var useLabel = new Label
                {
                    Text = ((Xamarin.Forms.Xaml.IMarkupExtension<string>)new LocalizeExtension
                    {
                        ToUpper = true,
                        Id = "Use"
                    }).ProvideValue(null),
                    FontSize = Scale(15),
                    TextColor = Color.White
                };
                useLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Italic));
                buttonStack.Children.Add(useLabel);

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
                {
                    Path = "Value",
                    Converter = (IValueConverter)FindResource("numberCompactNoOperators")
                }));
                valueLabel.FontSize = Scale(12);
                valueLabel.TextColor = Color.White;
                valueLabel.HorizontalTextAlignment = TextAlignment.Center;
                buttonStack.Children.Add(valueLabel);

                useButton.Children.Add(buttonStack);
                grid.Children.Add(useButton);
                border.Children.Add(grid);
                cell.View = border;
                return cell;
            }

            /// <summary>
            /// Searches parentValues in enumeration order and returns the first match, so a key
            /// defined on a parent hides the same key in the application resources. Null
            /// collections and non-VisualElement entries are skipped.
            /// </summary>
            object FindResource(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        var element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                // Reached only when no parent and no application resource has the key.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }

            /// <summary>
            /// Passes a null service provider, so the extension has to work out the binding without
            /// any XAML context.
            /// </summary>
            static BindingBase Bind(ElementExtension extension)
            {
                return ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }

            /// <summary>
            /// Wraps ScaleExtension so that, for example, Scale(10) returns whatever scaled size
            /// the extension gives for 10.
            /// </summary>
            static double Scale(double value)
            {
                return ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
            }

            static Thickness ScaleThickness(Thickness value)
            {
                return ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
            }

            static GridLength ScaleGridLength(GridLength value)
            {
                return ((Xamarin.Forms.Xaml.IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
            }
        }
    }
}
