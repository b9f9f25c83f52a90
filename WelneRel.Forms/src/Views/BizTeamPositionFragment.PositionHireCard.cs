/*
 * Builds the visual tree for one hire card: a four-column grid with a gradient header carrying an
 * icon, title, specialty, details and hire buttons, and a white body below it with a description,
 * contract details and benefits. Sizes, margins and font sizes go through the scale helpers.
 * Bindings, resources, references and commands come from markup extensions, each resolved through
 * a service provider that supplies the target object, its chain of parents and the card's name
 * scope. The two item lists get their own nested template loaders, which are handed this loader's
 * root and a parent chain extended with the list and the grid.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class BizTeamPositionFragment : Xaml.MaskedContentView
    {
        private sealed partial class PositionTemplate
        {
            /// <summary>
            /// Runs each time the owning DataTemplate creates content, so every call builds a
            /// fresh, independent grid, and this grid is the return value.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                // The scope is attached to this grid, so names registered here are per card and
                // cannot clash between items; every extension below receives this scope through
                // its service provider.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);
                ((INameScope)nameScope).RegisterName("_grid", grid, new XmlLineInfo(106, 21));
                // ThicknessTypeConverter reads the values as left, top, right, bottom, so
                // "0,0,0,10" leaves scaled space of 10 only below the card.
                grid.Margin = ScaleThickness("0,0,0,10");
                grid.RowSpacing = 0d;
                grid.ColumnSpacing = 0d;
                grid.VerticalOptions = LayoutOptions.Center;

                // Four columns: icon (scaled 70), the title taking the remaining width (star),
                // details button (scaled 45) and hire button (scaled 75); column indices 0 to 3
                // are used below.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("70") });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("45") });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("75") });

                // Seven rows, 0 to 6: header (scaled 100), description (auto), separator (10),
                // contract heading (25), contract items (auto), benefits heading (25) and benefit
                // items (auto).
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength("100") });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength("10") });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength("25") });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength("25") });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // With no row or column set, the header sits in row 0, spans all four columns and
                // rounds only its top corners, so it joins the body below.
                var header = new Xaml.Border();
                Grid.SetColumnSpan(header, 4);
                header.SetValue(Xaml.Border.CornersProperty, Xaml.Corners.TopLeft | Xaml.Corners.TopRight);
                header.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
                header.HeightRequest = Scale(100d);
                // Each colour extension gets the header as its target object and the grid as its
                // parent, and returns an object that is cast to Color.
                header.StartColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DealsBizTeamHeaderStart" }, nameScope, Xaml.Border.StartColorProperty, header, grid);
                header.EndColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DealsBizTeamHeaderEnd" }, nameScope, Xaml.Border.EndColorProperty, header, grid);
                header.SetValue(Xaml.Border.AngleProperty, 180d);
                grid.Children.Add(header);

                var badge = new Xaml.Image();
                // The badge has no column set, so it lands in column 0, row 0, and is pushed
                // against the end of that 70-wide cell.
                badge.SetBinding(Image.SourceProperty, Provide<BindingBase>(new Xaml.ElementExtension { Tag = "Icon", Id = "This.Id" }, nameScope, Image.SourceProperty, badge, grid));
                badge.WidthRequest = Scale(53d);
                badge.HorizontalOptions = LayoutOptions.End;
                badge.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(badge);

                // Column 1 is the star column, so the title stack takes whatever width the three
                // fixed columns leave.
                var titleStack = new StackLayout();
                Grid.SetColumn(titleStack, 1);
                titleStack.Spacing = Scale(2d);
                titleStack.Margin = ScaleThickness("10,0,0,0");
                titleStack.VerticalOptions = LayoutOptions.Center;

                var titleLabel = new Label();
                // Targets list the label first and then its enclosing stack and grid, so the
                // extension sees the real chain of parents from the label upward.
                titleLabel.SetBinding(Label.TextProperty, Provide<BindingBase>(new Xaml.ElementExtension { Id = "This.Id" }, nameScope, Label.TextProperty, titleLabel, titleStack, grid));
                titleLabel.TextColor = Color.White;
                titleLabel.FontSize = Scale(16d);
                titleLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                titleStack.Children.Add(titleLabel);

                var specialtyLabel = new Label();
                // ToUpper is set only on this binding, so the specialty shows in capitals while
                // the title keeps its original casing.
                specialtyLabel.SetBinding(Label.TextProperty, Provide<BindingBase>(new Xaml.ElementExtension { Tag = "Specialty", ToUpper = true, Id = "This.Id" }, nameScope, Label.TextProperty, specialtyLabel, titleStack, grid));
                specialtyLabel.TextColor = Color.White;
                specialtyLabel.FontSize = Scale(10d);
                specialtyLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Black);
                titleStack.Children.Add(specialtyLabel);
                grid.Children.Add(titleStack);

                var detailsButton = new Xaml.Button();
                Grid.SetColumn(detailsButton, 2);
                detailsButton.SetValue(Xaml.Button.ElementIdProperty, "Deals-Details");
                detailsButton.BackgroundColor = Color.Transparent;
                // IsVisible is bound to Value under This.Position, passed through the "notEquals"
                // converter resource with "Agent" as its parameter.
                var detailsVisibility = new Xaml.ElementExtension { Path = "Value" };
                // The converter is resolved against the Converter property of BindingExtension,
                // with the binding extension itself as the target object.
                detailsVisibility.Converter = (IValueConverter)ProvideObject(new StaticResourceExtension { Key = "notEquals" }, nameScope, typeof(Xaml.BindingExtension).GetRuntimeProperty("Converter"), detailsVisibility, detailsButton, grid);
                detailsVisibility.ConverterParameter = "Agent";
                detailsVisibility.Id = "This.Position";
                detailsButton.SetBinding(VisualElement.IsVisibleProperty, Provide<BindingBase>(detailsVisibility, nameScope, VisualElement.IsVisibleProperty, detailsButton, grid));
                // Opening the details fragment passes this card's binding context on to it, so the
                // list fragment works on the same item.
                var detailsNavigation = new Xaml.NavigateExtension
                {
                    Mode = Xaml.NavigationMode.Fragment,
                    Type = typeof(BizTeamDetailsListFragment),
                    PassBindingContext = true,
                    Operation = Xaml.NavigationOperation.Forward
                };
                detailsButton.SetValue(Xaml.Button.CommandProperty, Provide<ICommand>(detailsNavigation, nameScope, Xaml.Button.CommandProperty, detailsButton, grid));
                var detailsIcon = new Xaml.Image();
                detailsIcon.SetValue(Image.SourceProperty, ImageSource.FromFile("ViewLIST"));
                detailsButton.Children.Add(detailsIcon);
                grid.Children.Add(detailsButton);

                var hireButton = new Xaml.AnimatedButton();
                Grid.SetColumn(hireButton, 3);
                hireButton.SetValue(Xaml.Button.ElementIdProperty, "Deals-Hire");
                // The hire button's command is this action, which holds a fragment back-navigation
                // command and the id "This.Hire.Value".
                var hireAction = new Xaml.ActionExtension();
                var backNavigation = new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Fragment, Operation = Xaml.NavigationOperation.Back };
                hireAction.Command = Provide<ICommand>(backNavigation, nameScope, typeof(Xaml.AsyncCommand).GetRuntimeProperty("Command"), hireAction, hireButton, grid);
                hireAction.Id = "This.Hire.Value";
                hireButton.SetValue(Xaml.Button.CommandProperty, Provide<ICommand>(hireAction, nameScope, Xaml.Button.CommandProperty, hireButton, grid));
                // Localized text is resolved once, at load time, with no service provider, and
                // shown in upper case.
                hireButton.SetValue(Xaml.Button.TextProperty, ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "Hire" }).ProvideValue(null));
                hireButton.HorizontalOptions = LayoutOptions.Start;
                hireButton.VerticalOptions = LayoutOptions.Center;
                hireButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8d));
                hireButton.SetValue(Xaml.Border.BorderWidthProperty, Scale(3d));
                hireButton.SetValue(Xaml.Border.BorderColorProperty, Color.White);
                hireButton.BackgroundColor = Color.Transparent;
                hireButton.WidthRequest = Scale(60d);
                hireButton.HeightRequest = Scale(38d);
                hireButton.SetValue(Xaml.Button.FontSizeProperty, Scale(16d));
                hireButton.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Black);
                hireButton.SetValue(Xaml.AnimatedButton.ViewAnimationProperty, Xaml.ButtonAnimationType.Select);
                // The animation acts on the whole card. The view to fade and the view to hide are
                // looked up by the names "_stack" and "_labelTitle" through the reference
                // extension, with the button and the grid as the chain.
                hireButton.ViewToAnimate = grid;
                hireButton.ViewToFade = (View)ProvideObject(new ReferenceExtension { Name = "_stack" }, nameScope, Xaml.AnimatedButton.ViewToFadeProperty, hireButton, grid);
                hireButton.ViewToHide = (View)ProvideObject(new ReferenceExtension { Name = "_labelTitle" }, nameScope, Xaml.AnimatedButton.ViewToHideProperty, hireButton, grid);
                grid.Children.Add(hireButton);

                // The body starts at row 1 and spans every row below the header, so one white
                // rounded background sits behind all the text and lists that follow.
                var body = new Xaml.Border();
                Grid.SetRow(body, 1);
                Grid.SetRowSpan(body, 7);
                Grid.SetColumnSpan(body, 4);
                body.SetValue(Xaml.Border.CornersProperty, Xaml.Corners.BottomLeft | Xaml.Corners.BottomRight);
                body.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
                body.BackgroundColor = Color.White;
                body.SetValue(Layout.PaddingProperty, ScaleThickness("0,15,0,5"));
                grid.Children.Add(body);

                // Added after the body, so it is drawn over the body's white background in the
                // same cell; the same holds for every child added below.
                var descriptionLabel = new Label();
                Grid.SetRow(descriptionLabel, 1);
                Grid.SetColumnSpan(descriptionLabel, 4);
                descriptionLabel.Margin = ScaleThickness("22,10,22,10");
                descriptionLabel.VerticalOptions = LayoutOptions.Center;
                descriptionLabel.SetBinding(Label.TextProperty, Provide<BindingBase>(new Xaml.ElementExtension { Tag = "Description", Id = "This.Id" }, nameScope, Label.TextProperty, descriptionLabel, grid));
                descriptionLabel.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, descriptionLabel, grid);
                descriptionLabel.FontSize = Scale(14d);
                grid.Children.Add(descriptionLabel);

                var separator = new BoxView();
                Grid.SetRow(separator, 2);
                Grid.SetColumnSpan(separator, 4);
                separator.Margin = ScaleThickness("22,0,22,0");
                separator.VerticalOptions = LayoutOptions.Center;
                // A fixed 1-unit height that is not scaled, so the line stays a hairline on every
                // screen size.
                separator.HeightRequest = 1d;
                separator.BackgroundColor = (Color)ProvideObject(new StaticResourceExtension { Key = "BankingHeaderBorder" }, nameScope, VisualElement.BackgroundColorProperty, separator, grid);
                grid.Children.Add(separator);

                var contractLabel = new Label();
                Grid.SetRow(contractLabel, 3);
                Grid.SetColumnSpan(contractLabel, 4);
                contractLabel.Margin = ScaleThickness("22,10,0,0");
                contractLabel.Text = ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "ContractDetails" }).ProvideValue(null);
                contractLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                contractLabel.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, contractLabel, grid);
                contractLabel.FontSize = Scale(10d);
                grid.Children.Add(contractLabel);

                // Items come from the Elements path under This.ContractDetails.
                var contractItems = new Xaml.ItemsView();
                Grid.SetRow(contractItems, 4);
                Grid.SetColumnSpan(contractItems, 4);
                contractItems.SetBinding(Xaml.ItemsView.ItemsSourceProperty, Provide<BindingBase>(new Xaml.ElementExtension { Path = "Elements", Id = "This.ContractDetails" }, nameScope, Xaml.ItemsView.ItemsSourceProperty, contractItems, grid));
                contractItems.Margin = ScaleThickness("22,5,22,0");
                // The nested loader shares this loader's root, and its parent chain is set right
                // after the template exists, because the template itself has to be the first entry
                // of that chain.
                var contractTemplateLoader = new ContractDetailTemplate { root = root };
                var contractTemplate = new DataTemplate(contractTemplateLoader.LoadDataTemplate);
                // For example, if this loader's parentValues holds 2 objects, the contract loader
                // gets 5: the template, the items view, the grid, then those 2.
                contractTemplateLoader.parentValues = WithParents(contractTemplate, contractItems, grid);
                contractItems.SetValue(Xaml.ItemsView.ItemTemplateProperty, contractTemplate);
                // The items view's content is an empty StackLayout with zero spacing.
                contractItems.SetValue(ContentView.ContentProperty, new StackLayout { Spacing = 0d });
                grid.Children.Add(contractItems);

                var benefitsLabel = new Label();
                Grid.SetRow(benefitsLabel, 5);
                Grid.SetColumnSpan(benefitsLabel, 4);
                benefitsLabel.Text = ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "Benefits" }).ProvideValue(null);
                benefitsLabel.Margin = ScaleThickness("22,10,22,0");
                benefitsLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                benefitsLabel.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, benefitsLabel, grid);
                benefitsLabel.FontSize = Scale(10d);
                grid.Children.Add(benefitsLabel);

                // Built the same way as the contract list, from This.Benefits, with a larger
                // bottom margin of 20 that closes the card.
                var benefitItems = new Xaml.ItemsView();
                Grid.SetRow(benefitItems, 6);
                Grid.SetColumnSpan(benefitItems, 4);
                benefitItems.SetBinding(Xaml.ItemsView.ItemsSourceProperty, Provide<BindingBase>(new Xaml.ElementExtension { Path = "Elements", Id = "This.Benefits" }, nameScope, Xaml.ItemsView.ItemsSourceProperty, benefitItems, grid));
                benefitItems.Margin = ScaleThickness("22,5,22,20");
                var benefitTemplateLoader = new BenefitTemplate { root = root };
                var benefitTemplate = new DataTemplate(benefitTemplateLoader.LoadDataTemplate);
                benefitTemplateLoader.parentValues = WithParents(benefitTemplate, benefitItems, grid);
                benefitItems.SetValue(Xaml.ItemsView.ItemTemplateProperty, benefitTemplate);
                benefitItems.SetValue(ContentView.ContentProperty, new StackLayout { Spacing = 0d });
                grid.Children.Add(benefitItems);

                return grid;
            }

            /// <summary>
            /// Wraps the value in ScaleExtension and resolves it with no service provider, so the
            /// result depends only on the input value.
            /// </summary>
            private static double Scale(double value)
            {
                return ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue(null);
            }

            /// <summary>
            /// The string is parsed with the invariant converter before scaling, so "22,10,22,10"
            /// becomes left 22, top 10, right 22, bottom 10, and then each side is scaled.
            /// </summary>
            private static Thickness ScaleThickness(string value)
            {
                var extension = new Xaml.ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
                return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
            }

            /// <summary>
            /// "70" parses to an absolute length of 70 before scaling; only absolute values are
            /// passed in here, while Star and Auto are set directly.
            /// </summary>
            private static GridLength ScaleGridLength(string value)
            {
                var extension = new Xaml.ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) };
                return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
            }

            /// <summary>
            /// Puts the given targets before this loader's parentValues, so the nearest object
            /// comes first. With 2 targets and 3 parents the result has 5 entries, targets at 0 to
            /// 1 and parents at 2 to 4. parentValues must be set before any extension is resolved.
            /// </summary>
            private object[] WithParents(params object[] targets)
            {
                var objects = new object[targets.Length + parentValues.Length];
                Array.Copy(targets, 0, objects, 0, targets.Length);
                Array.Copy(parentValues, 0, objects, targets.Length, parentValues.Length);
                return objects;
            }

            /// <summary>
            /// The first target becomes the object being set and the rest its parents, all together
            /// with the property being set. The name scope provider gives reference lookups access
            /// to the card's scope.
            /// </summary>
            private IServiceProvider CreateServices(INameScope nameScope, object property, object[] targets)
            {
                var services = new XamlServiceProvider();
                services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(WithParents(targets), property));
                services.Add(typeof(INameScopeProvider), new NameScopeProvider { NameScope = nameScope });
                return services;
            }

            /// <summary>
            /// Used when the result is cast by the caller, for example for StaticResourceExtension
            /// and ReferenceExtension.
            /// </summary>
            private object ProvideObject(IMarkupExtension extension, INameScope nameScope, object property, params object[] targets)
            {
                return extension.ProvideValue(CreateServices(nameScope, property, targets));
            }

            /// <summary>
            /// The typed form for extensions that declare their result type, such as bindings and
            /// commands, so the caller needs no cast.
            /// </summary>
            private T Provide<T>(IMarkupExtension<T> extension, INameScope nameScope, object property, params object[] targets)
            {
                return extension.ProvideValue(CreateServices(nameScope, property, targets));
            }
        }
    }
}
