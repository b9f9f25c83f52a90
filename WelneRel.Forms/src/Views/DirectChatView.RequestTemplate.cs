/*
 * Builds one row of a request list in code: an avatar with a round level badge, a name and offline
 * status column, and Deny and Accept buttons. LoadDataTemplate creates each element, then gets its
 * resources, bindings and commands by calling markup extensions directly through small helpers.
 * The helpers that need context pass a service provider from CreateServiceProvider. It wraps the
 * element being set, its ancestors up to the row grid, and parentValues in one value target. Every
 * lookup in one call shares a single NameScope, which is attached to the root grid before any
 * lookup runs.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class DirectChatView
        : Grid
    {
        private sealed partial class RequestTemplate
        {
            internal object LoadDataTemplate()
            {
                // A new scope is made on every call, so each row built from this template resolves
                // names on its own.
                var nameScope = new NameScope();
                // One row, 60 scaled units high. Columns hold the avatar (50), the name and status
                // column (star), Deny (60) and Accept (60). The avatar and badge set no column, so
                // both sit in column 0 and overlap.
                var grid = new Grid
                {
                    BackgroundColor = Color.White,
                    Padding = ScaleThickness(new Thickness(5, 10)),
                    RowDefinitions =
                        {
                            new RowDefinition
                            {
                                // Row and column sizes go through ScaleGridLength, so the 60 and
                                // 50 here are scaled before use, not final sizes.
                                Height = ScaleGridLength(new GridLength(60)),
                            },
                        },
                    ColumnDefinitions =
                        {
                            new ColumnDefinition
                            {
                                Width = ScaleGridLength(new GridLength(50)),
                            },
                            new ColumnDefinition
                            {
                                Width = new GridLength(1, GridUnitType.Star),
                            },
                            new ColumnDefinition
                            {
                                Width = ScaleGridLength(new GridLength(60)),
                            },
                            new ColumnDefinition
                            {
                                Width = ScaleGridLength(new GridLength(60)),
                            },
                        },
                };
                // The scope is attached to the root before any binding or resource is resolved.
                NameScope.SetNameScope(grid, nameScope);

                // Start/Start pins the avatar to the top-left of column 0, leaving the
                // bottom-right corner for the level badge.
                var avatar = new Xaml.Image
                {
                    VerticalOptions      = LayoutOptions.Start,
                    HorizontalOptions    = LayoutOptions.Start,
                };
                // Binds to the Value of the element with id "This.Avatar" rather than to a data
                // context; the id is resolved through the target chain.
                avatar.SetBinding(Image.SourceProperty,
                                  ElementBinding("This.Avatar", nameScope, Image.SourceProperty, avatar, grid));
                // The binding is set before the image joins the grid, which is why ElementBinding
                // was given grid explicitly as an ancestor.
                grid.Children.Add(avatar);

                // An 18 by 18 badge with a radius of 9 (half its width) draws as a circle. End/End
                // places it at the bottom-right of column 0, over the avatar.
                var levelBorder = new Xaml.Border
                {
                    VerticalOptions      = LayoutOptions.End,
                    HorizontalOptions    = LayoutOptions.End,
                    WidthRequest         = Scale(18),
                    HeightRequest        = Scale(18),
                };
                levelBorder.SetValue(Xaml.Border.BorderColorProperty, Color.White);
                levelBorder.SetValue(Xaml.Border.BorderWidthProperty, Scale(3));
                levelBorder.SetValue(Xaml.Border.BorderRadiusProperty, Scale(9));
                // The target list runs from the element being set outward through its ancestors.
                // Here that is levelBorder then grid, even though levelBorder is not added to grid
                // until later.
                levelBorder.BackgroundColor = (Color)StaticResource("DarkPurple", nameScope, VisualElement.BackgroundColorProperty, levelBorder, grid);

                var levelLabel = new Label
                {
                    FontSize             = Scale(8),
                    TextColor            = Color.White,
                    HorizontalTextAlignment= TextAlignment.Center,
                    VerticalTextAlignment= TextAlignment.Center,
                };
                // The chain levelLabel, levelBorder, grid matches where the label ends up, inside
                // the badge.
                levelLabel.SetBinding(Label.TextProperty,
                                      ElementBinding("This.Level", nameScope, Label.TextProperty, levelLabel, levelBorder, grid));
                levelLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.LatoItalic);
                levelBorder.Children.Add(levelLabel);
                grid.Children.Add(levelBorder);

                var infoStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Spacing         = 0,
                };
                // Column 1 is the star column, so the name and status take whatever width the
                // avatar and both 60-unit button columns leave.
                Grid.SetColumn(infoStack, 1);

                var nameStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing     = Scale(2),
                };
                // A fixed image from a file name, converted the same way XAML converts a string
                // attribute. It is not bound to any value.
                nameStack.Children.Add(new Image
                {
                    Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("NoCrew.png"),
                    WidthRequest = Scale(15),
                    HeightRequest = Scale(15),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                });

                // MiddleTruncation keeps both the start and the end of a long name and cuts out
                // the middle.
                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.MiddleTruncation,
                };
                // The four targets follow the eventual nesting: nameLabel in nameStack in
                // infoStack in grid.
                nameLabel.SetBinding(Label.TextProperty,
                                     ElementBinding("This.Name", nameScope, Label.TextProperty, nameLabel, nameStack, infoStack, grid));
                // The ChatMessage resource is also used for statusLabel, so the name and status
                // text share one colour key.
                nameLabel.TextColor = (Color)StaticResource("ChatMessage", nameScope, Label.TextColorProperty, nameLabel, nameStack, infoStack, grid);
                nameLabel.FontSize = Scale(14);
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                nameLabel.HorizontalTextAlignment = TextAlignment.Start;
                nameStack.Children.Add(nameLabel);
                infoStack.Children.Add(nameStack);

                var statusStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = Scale(2),
                };
                // A 12 by 12 dot with a radius of 6 draws as a circle. Its silver colour and the
                // Offline text below are fixed and not bound.
                var statusDot = new Xaml.Border
                {
                    WidthRequest    = Scale(12),
                    HeightRequest   = Scale(12),
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Silver,
                };
                statusDot.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6));
                statusStack.Children.Add(statusDot);

                // The localized Offline text is lower-cased (ToLower). The button captions further
                // down use ToUpper instead.
                var statusLabel = new Label
                {
                    Text = Localize(new Xaml.LocalizeExtension
                    {
                        Id = "Offline",
                        ToLower = true,
                    }),
                    FontSize = Scale(12),
                };
                statusLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.LatoItalic);
                statusLabel.TextColor = (Color)StaticResource("ChatMessage", nameScope, Label.TextColorProperty, statusLabel, statusStack, infoStack, grid);
                statusLabel.VerticalTextAlignment = TextAlignment.Start;
                statusStack.Children.Add(statusLabel);
                infoStack.Children.Add(statusStack);
                grid.Children.Add(infoStack);

                // The button is 60 scaled units wide, the same as its column, so it fills the
                // column's width.
                var denyButton = new Xaml.Button
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = Scale(35),
                    WidthRequest = Scale(60),
                };
                Grid.SetColumn(denyButton, 2);
                denyButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(10));
                denyButton.SetValue(Xaml.Button.FontSizeProperty, Scale(10));
                denyButton.BackgroundColor = (Color)StaticResource("DarkPurple", nameScope, VisualElement.BackgroundColorProperty, denyButton, grid);
                denyButton.SetValue(Xaml.Button.TextColorProperty, Color.White);
                denyButton.SetValue(Xaml.Button.TextProperty, Localize(new Xaml.LocalizeExtension
                {
                    Id = "Deny",
                    ToUpper = true,
                }));
                // The Deny command is resolved from the id This.Deny through ActionExtension, with
                // denyButton and grid as the target chain.
                denyButton.SetValue(Xaml.Button.CommandProperty,
                                    ActionCommand("This.Deny", nameScope, Xaml.Button.CommandProperty, denyButton, grid));
                grid.Children.Add(denyButton);

                // Built the same way as denyButton but placed in column 3, with the Accept text
                // and the This.Accept command.
                var acceptButton = new Xaml.Button
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = Scale(35),
                    WidthRequest = Scale(60),
                };
                Grid.SetColumn(acceptButton, 3);
                acceptButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(10));
                acceptButton.SetValue(Xaml.Button.FontSizeProperty, Scale(10));
                acceptButton.BackgroundColor = (Color)StaticResource("DarkPurple", nameScope, VisualElement.BackgroundColorProperty, acceptButton, grid);
                acceptButton.SetValue(Xaml.Button.TextColorProperty, Color.White);
                acceptButton.SetValue(Xaml.Button.TextProperty, Localize(new Xaml.LocalizeExtension
                {
                    Id = "Accept",
                    ToUpper = true,
                }));
                acceptButton.SetValue(Xaml.Button.CommandProperty,
                                      ActionCommand("This.Accept", nameScope, Xaml.Button.CommandProperty, acceptButton, grid));
                grid.Children.Add(acceptButton);

                // Returns the root grid as object. Its name scope and all child bindings were set
                // up above.
                return grid;
            }

            /// <summary>
            /// The scaling helpers pass a null service provider, so they get no target or
            /// name-scope context. The result comes from Value alone.
            /// </summary>
            private static double Scale(double value)
                => ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue(null);

            private static GridLength ScaleGridLength(GridLength value)
                => ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue(null);

            private static Thickness ScaleThickness(Thickness value)
                => ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = value }).ProvideValue(null);

            /// <summary>
            /// Localize also passes a null provider. The LocalizeExtension it receives already
            /// carries the Id and any case option.
            /// </summary>
            private static string Localize(Xaml.LocalizeExtension extension)
                => ((IMarkupExtension<string>)extension).ProvideValue(null);

            /// <summary>
            /// Returns an untyped value, so callers cast it, for example to Color. The key is
            /// looked up with the value target built from targets.
            /// </summary>
            private object StaticResource(string key, INameScope nameScope, BindableProperty property, params object[] targets)
                => ((IMarkupExtension)new StaticResourceExtension { Key = key })
                    .ProvideValue(CreateServiceProvider(nameScope, property, targets));

            /// <summary>
            /// Path is fixed to Value, so each id such as This.Name binds to that element's Value
            /// property, not to a data context.
            /// </summary>
            private BindingBase ElementBinding(string id, INameScope nameScope, BindableProperty property, params object[] targets)
                => ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension { Id = id, Path = "Value" })
                    .ProvideValue(CreateServiceProvider(nameScope, property, targets));

            /// <summary>
            /// Returns an ICommand for the given id. The buttons store it through their
            /// CommandProperty.
            /// </summary>
            private ICommand ActionCommand(string id, INameScope nameScope, BindableProperty property, params object[] targets)
                => ((IMarkupExtension<ICommand>)new Xaml.ActionExtension { Id = id })
                    .ProvideValue(CreateServiceProvider(nameScope, property, targets));

            /// <summary>
            /// Builds the context a markup extension needs outside XAML parsing: a value target
            /// carrying the ancestor chain and property.
            /// </summary>
            private IServiceProvider CreateServiceProvider(INameScope nameScope, BindableProperty property, object[] targets)
            {
                // Targets come first, then parentValues. For example, targets [nameLabel,
                // nameStack, infoStack, grid] and two parentValues give six entries, with the
                // element being set at index 0.
                var valueTargets = new object[targets.Length + parentValues.Length];
                Array.Copy(targets, valueTargets, targets.Length);
                Array.Copy(parentValues, 0, valueTargets, targets.Length, parentValues.Length);

                var serviceProvider = new XamlServiceProvider();
                // Only IProvideValueTarget is registered, so an extension asking this provider for
                // any other service gets nothing from it.
                serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(valueTargets, property));
                return serviceProvider;
            }
        }
    }
}
