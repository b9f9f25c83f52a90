/*
 * Builds, in code, the row view for a backpack item list: a ViewCell wrapping a bordered
 * three-column grid with the item image, a name and description stack, and an action column
 * holding a button and a count. Every binding comes from an ElementExtension asked for its
 * BindingBase, and every size goes through the scale helpers. Colours and converters come from
 * FindResource, which looks in parentValues before the application resources. The button's click
 * and animation-finished events go to handlers on root.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BackpackView : Xaml.MaskedContentView
    {
        private sealed partial class UseItemTemplate
        {
            /// <summary>
            /// Each call builds a fresh view tree, so every cell gets its own controls, bindings
            /// and event subscriptions.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var useImage = new Xaml.Image();
                // The image gets no Grid.SetColumn, so it stays in the default column 0, the first
                // 75-unit column.
                useImage.SetBinding(Image.SourceProperty, CreateBinding(new Xaml.ElementExtension { Tag = "Icon", Path = "Id" }));

                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = Scale(10),
                };
                nameLabel.SetBinding(Label.TextProperty, CreateBinding(new Xaml.ElementExtension { Path = "Id", ToUpper = true }));
                nameLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);

                // FindResource returns object, so if "YellowGradient" is found nowhere the (Color)
                // cast unboxes null and throws, and the cell is not built.
                var descriptionLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = Scale(12),
                    TextColor = (Color)FindResource("YellowGradient"),
                };
                // Name and description bind the same Id path; the Tag and ToUpper settings on the
                // extension are the only differences between the two bindings.
                descriptionLabel.SetBinding(Label.TextProperty, CreateBinding(new Xaml.ElementExtension { Path = "Id", Tag = "Description" }));

                var infoStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Spacing = Scale(5),
                    Children = { nameLabel, descriptionLabel },
                };
                // Column 1 is the star-width column, so the text stack takes whatever width the
                // two fixed 75-unit columns leave.
                Grid.SetColumn(infoStack, 1);

                var useLabel = new Label
                {
                    TextColor = Color.White,
                    Text = Localize("Use"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = Scale(14),
                };
                // The Use and Open labels share path, Id "Parent" and parameter "Boxes" but look
                // up opposite-named converters, "notEquals" and "equals", so which of the two
                // stacked labels shows depends on that one comparison.
                useLabel.SetBinding(VisualElement.IsVisibleProperty, CreateBinding(new Xaml.ElementExtension
                {
                    Path = "Id",
                    Converter = (IValueConverter)FindResource("notEquals"),
                    ConverterParameter = "Boxes",
                    Id = "Parent",
                }));
                useLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Italic);

                var openLabel = new Label
                {
                    TextColor = Color.White,
                    Text = Localize("Open"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = Scale(14),
                };
                openLabel.SetBinding(VisualElement.IsVisibleProperty, CreateBinding(new Xaml.ElementExtension
                {
                    Path = "Id",
                    Converter = (IValueConverter)FindResource("equals"),
                    ConverterParameter = "Boxes",
                    Id = "Parent",
                }));
                openLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Italic);

                var useButton = new BuyAndUseButton
                {
                    ViewToAnimate = useImage,
                    WidthRequest = Scale(60),
                    HeightRequest = Scale(44),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { useLabel, openLabel },
                };
                // ItemsToUseCount and the count label below both bind to Value, so the button and
                // the shown count read the same source.
                useButton.SetBinding(BuyAndUseButton.ItemsToUseCountProperty, CreateBinding(new Xaml.ElementExtension { Path = "Value" }));
                // The whole button, both labels included, is shown or hidden by a separate
                // comparison against "SpeedUps".
                useButton.SetBinding(VisualElement.IsVisibleProperty, CreateBinding(new Xaml.ElementExtension
                {
                    Path = "Id",
                    Converter = (IValueConverter)FindResource("notEquals"),
                    ConverterParameter = "SpeedUps",
                    Id = "Parent",
                }));
                useButton.SetValue(Xaml.Button.ElementIdProperty, "Backpack-Use");
                useButton.SetValue(Xaml.Button.ArrowRotateProperty, -90d);
                useButton.SetValue(Xaml.Button.ArrowTranslateXProperty, Scale(-20));
                useButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));
                useButton.SetValue(Xaml.Border.BorderColorProperty, Color.White);
                useButton.SetValue(Xaml.Border.BorderWidthProperty, Scale(4));
                useButton.SetValue(Xaml.Button.PlaySoundProperty, Xaml.SoundFile.UseItem);
                // These handlers live on root, the enclosing view, so one pair of methods serves
                // every row built here.
                useButton.OnAnimationFinished += root.UseButton_AnimationFinished;
                useButton.Clicked += root.OnUseClicked;

                var countLabel = new Label
                {
                    FontSize = Scale(10),
                    HorizontalOptions = LayoutOptions.Center,
                };
                Grid.SetColumn(countLabel, 2);
                countLabel.SetBinding(Label.TextProperty, CreateBinding(new Xaml.ElementExtension { Path = "Value" }));
                countLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);

                var actionStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = Scale(2),
                    Children = { useButton, countLabel },
                };
                Grid.SetColumn(actionStack, 2);

                // Padding "5,10,5,20" is left, top, right, bottom before scaling; the single row
                // is a fixed scaled 68, and the middle ColumnDefinition has no width set, so it
                // uses the default star sizing.
                var grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = ScaleThickness("5,10,5,20"),
                    RowDefinitions = { new RowDefinition { Height = ScaleGridLength("68") } },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = ScaleGridLength("75") },
                        new ColumnDefinition(),
                        new ColumnDefinition { Width = ScaleGridLength("75") },
                    },
                    Children = { useImage, infoStack, actionStack },
                };

                // The margin of 15 on each side and 8 below separates consecutive cells; the
                // border is the only view of the returned ViewCell.
                var border = new Xaml.Border
                {
                    Margin = ScaleThickness("15,0,15,8"),
                    BackgroundColor = (Color)FindResource("WhiteOpacity10"),
                    BorderColor = (Color)FindResource("WhiteOpacity20"),
                    Children = { grid },
                };
                border.SetValue(Xaml.Border.BorderRadiusProperty, Scale(5));
                border.SetValue(Xaml.Border.BorderWidthProperty, Scale(4));

                return new ViewCell { View = border };
            }

            /// <summary>
            /// Checks parentValues in enumeration order, so an earlier entry wins over a later one
            /// with the same key, then Application.Current.Resources, and returns null if neither
            /// has the key.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries that are not VisualElement, or have no Resources dictionary, are
                        // skipped instead of failing.
                        var element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value;
                    }
                }
                // Application.Current is null-checked because it can be unset outside a running
                // app.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }

            private static BindingBase CreateBinding(Xaml.ElementExtension extension)
            {
                // Passing null as the service provider means the extension must build its binding
                // without any XAML context; the other helpers below rely on the same.
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }

            private static string Localize(string id)
            {
                // Upper-case text is requested for every id, so "Use" and "Open" are both asked
                // for in upper case.
                return ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null);
            }

            private static double Scale(double value)
            {
                // Every size, spacing, font size and radius in the template passes through here;
                // for example Scale(60) returns ScaleExtension's scaled form of 60.
                return ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue(null);
            }

            private static Thickness ScaleThickness(string value)
            {
                // The string is parsed with the invariant culture, so "15,0,15,8" reads as four
                // values on any device locale, and only the parsed Thickness is scaled.
                return ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
            }

            private static GridLength ScaleGridLength(string value)
            {
                // A plain number such as "75" parses to an absolute GridLength of 75, which is
                // then scaled.
                return ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
            }
        }
    }
}
