/*
 * Builds one card for a hire contact: a new grid with its own name scope, a gradient header
 * holding an icon, a name, a specialty, a details button and a hire button, then a white body with
 * a description, a separator and two bound lists for contract details and benefits. Each binding,
 * static resource, reference and command is resolved by passing a markup extension to ProvideValue
 * or ProvideObject. Both wrap it in a service provider from Services, whose target chain is the
 * element, its containers and then this loader's parentValues, joined by WithParents. Sizes,
 * margins and grid lengths go through the static Scale helpers, and fixed captions go through
 * Localize. Each list gets its own row loader, whose parent chain extends this card's chain.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Xamarin.Forms.Internals;
using WelneRel.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;

namespace WelneRel.Forms.Views
{
    public partial class BizTeamPositionFragment : MaskedContentView
    {
        private sealed partial class ForHireContactTemplate
        {
            /// <summary>
            /// Called once for each card the data template needs, so every call returns a separate
            /// element tree with its own name scope. Nothing built here is shared between cards.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                // The grid is registered as "_grid2" in a scope created fresh on each call, so
                // named lookups made while building this card resolve against this card only.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);
                ((INameScope)nameScope).RegisterName("_grid2", grid);

                // The 10-unit bottom margin is scaled like the other sizes, leaving a gap between
                // stacked cards.
                grid.Margin = ScaleThickness(new Thickness(0, 0, 0, 10));
                grid.RowSpacing = 0;
                grid.ColumnSpacing = 0;
                grid.VerticalOptions = LayoutOptions.Center;
                // Four columns: a fixed 70 for the icon, a star column that takes the remaining
                // width for the titles, 45 for the details button and 75 for the hire button. The
                // fixed widths are passed through ScaleGridLength.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(70)) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(45)) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(75)) });
                // Seven rows, top to bottom: header (100), description (Auto), separator gap (10),
                // contract title (25), contract list (Auto), benefits title (25) and benefits list
                // (Auto).
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(100)) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(10)) });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(25)) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(25)) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // The header sits in row 0 across all four columns. Only its top corners are
                // rounded, so it joins the body, whose bottom corners are rounded.
                var header = new Border();
                Grid.SetColumnSpan(header, 4);
                header.SetValue(Border.CornersProperty, Corners.TopLeft | Corners.TopRight);
                header.SetValue(Border.BorderRadiusProperty, Scale(6));
                // The height request uses the same scaled 100 as row 0, so the header exactly
                // fills that row.
                header.HeightRequest = Scale(100);
                // The gradient start and end colours come from static resources looked up through
                // the service provider. The cast to Color assumes the resource holds a Color.
                header.StartColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DealsBizTeamHeaderStart" }, nameScope, Border.StartColorProperty, header, grid);
                header.EndColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DealsBizTeamHeaderEnd" }, nameScope, Border.EndColorProperty, header, grid);
                header.SetValue(Border.AngleProperty, 180d);
                grid.Children.Add(header);

                var icon = new Image();
                // The icon, name, specialty and description bindings all use the Id "This.Id" and
                // differ only by Tag. The specialty binding also sets ToUpper.
                icon.SetBinding(Xamarin.Forms.Image.SourceProperty, ProvideValue<BindingBase>(new ElementExtension { Tag = "Icon", Id = "This.Id" }, nameScope, Xamarin.Forms.Image.SourceProperty, icon, grid));
                icon.WidthRequest = Scale(53);
                // The icon is right-aligned in column 0, so it sits against the name column.
                icon.HorizontalOptions = LayoutOptions.End;
                icon.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(icon);

                // The name and specialty labels stack in column 1, centred vertically within the
                // header row.
                var titles = new StackLayout();
                Grid.SetColumn(titles, 1);
                titles.Spacing = Scale(2);
                titles.Margin = ScaleThickness(new Thickness(10, 0, 0, 0));
                titles.VerticalOptions = LayoutOptions.Center;

                var nameLabel = new Label();
                // The target chain here is the label, then the stack, then the grid, because the
                // label is nested one level deeper than the other header elements.
                nameLabel.SetBinding(Label.TextProperty, ProvideValue<BindingBase>(new ElementExtension { Id = "This.Id" }, nameScope, Label.TextProperty, nameLabel, titles, grid));
                nameLabel.TextColor = Color.White;
                nameLabel.FontSize = Scale(16);
                nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                titles.Children.Add(nameLabel);

                var specialtyLabel = new Label();
                specialtyLabel.SetBinding(Label.TextProperty, ProvideValue<BindingBase>(new ElementExtension { Tag = "Specialty", ToUpper = true, Id = "This.Id" }, nameScope, Label.TextProperty, specialtyLabel, titles, grid));
                specialtyLabel.TextColor = Color.White;
                specialtyLabel.FontSize = Scale(10);
                specialtyLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
                titles.Children.Add(specialtyLabel);
                grid.Children.Add(titles);

                var detailsButton = new Button();
                Grid.SetColumn(detailsButton, 2);
                detailsButton.BackgroundColor = Color.Transparent;
                // Visibility is bound to the Value of "This.Position" through the converter stored
                // under the key "notEquals", with "Agent" as its parameter.
                var notAgent = new ElementExtension { Path = "Value" };
                // The converter is set before the binding is produced on the later SetBinding
                // line, so the BindingBase it returns already carries the converter and its
                // parameter.
                notAgent.Converter = (IValueConverter)ProvideObject(new StaticResourceExtension { Key = "notEquals" }, nameScope, typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter"), notAgent, detailsButton, grid);
                notAgent.ConverterParameter = "Agent";
                notAgent.Id = "This.Position";
                detailsButton.SetBinding(VisualElement.IsVisibleProperty, ProvideValue<BindingBase>(notAgent, nameScope, VisualElement.IsVisibleProperty, detailsButton, grid));
                // When pressed, the details button moves forward to BizTeamDetailsListFragment in
                // fragment mode. PassBindingContext is set, so the card's binding context goes
                // with it.
                var showDetails = new NavigateExtension
                {
                    Mode = NavigationMode.Fragment,
                    Type = typeof(BizTeamDetailsListFragment),
                    PassBindingContext = true,
                    Operation = NavigationOperation.Forward
                };
                detailsButton.SetValue(Button.CommandProperty, ProvideValue<ICommand>(showDetails, nameScope, Button.CommandProperty, detailsButton, grid));
                var listIcon = new Image();
                listIcon.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("ViewLIST"));
                detailsButton.Children.Add(listIcon);
                grid.Children.Add(detailsButton);

                // The hire button fills column 3, the 75-unit column, with a scaled requested
                // width of 60 and height of 38.
                var hireButton = new AnimatedButton();
                Grid.SetColumn(hireButton, 3);
                // The hire action wraps a command that navigates back one fragment. That inner
                // command is resolved against the AsyncCommand "Command" property, with the action
                // itself first in the target chain. The action is bound to "This.Hire.Value".
                var hire = new ActionExtension();
                hire.Command = ProvideValue<ICommand>(new NavigateExtension { Mode = NavigationMode.Fragment, Operation = NavigationOperation.Back }, nameScope, typeof(AsyncCommand).GetRuntimeProperty("Command"), hire, hireButton, grid);
                hire.Id = "This.Hire.Value";
                hireButton.SetValue(Button.CommandProperty, ProvideValue<ICommand>(hire, nameScope, Button.CommandProperty, hireButton, grid));
                // Localize always upper-cases, so the caption is the upper-case localized text for
                // "Hire".
                hireButton.SetValue(Button.TextProperty, Localize("Hire"));
                hireButton.HorizontalOptions = LayoutOptions.Start;
                hireButton.VerticalOptions = LayoutOptions.Center;
                hireButton.SetValue(Border.BorderRadiusProperty, Scale(8));
                hireButton.SetValue(Border.BorderWidthProperty, Scale(3));
                hireButton.SetValue(Border.BorderColorProperty, Color.White);
                hireButton.BackgroundColor = Color.Transparent;
                hireButton.WidthRequest = Scale(60);
                hireButton.HeightRequest = Scale(38);
                hireButton.SetValue(Button.FontSizeProperty, Scale(16));
                hireButton.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
                hireButton.SetValue(AnimatedButton.ViewAnimationProperty, ButtonAnimationType.Select);
                // When pressed, the button animates the whole card grid, using the Select
                // animation set just above.
                hireButton.ViewToAnimate = grid;
                // The view to fade is looked up by the name "_stack" through the name scope
                // provider and target chain passed in. The cast to View assumes the lookup returns
                // a view.
                hireButton.ViewToFade = (View)ProvideObject(new ReferenceExtension { Name = "_stack" }, nameScope, AnimatedButton.ViewToFadeProperty, hireButton, grid);
                grid.Children.Add(hireButton);

                // The body is added after the header elements and before the body content. It
                // therefore renders beneath the description and lists, acting as their white
                // background.
                var body = new Border();
                Grid.SetRow(body, 1);
                // Starting at row 1 with a span of 7 and covering all four columns, the body spans
                // every row below the header.
                Grid.SetRowSpan(body, 7);
                Grid.SetColumnSpan(body, 4);
                body.SetValue(Border.CornersProperty, Corners.BottomLeft | Corners.BottomRight);
                body.SetValue(Border.BorderRadiusProperty, Scale(6));
                body.BackgroundColor = Color.White;
                body.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(0, 15, 0, 5)));
                grid.Children.Add(body);

                var description = new Label();
                Grid.SetRow(description, 1);
                Grid.SetColumnSpan(description, 4);
                description.Margin = ScaleThickness(new Thickness(22, 10, 22, 10));
                description.VerticalOptions = LayoutOptions.Center;
                description.SetBinding(Label.TextProperty, ProvideValue<BindingBase>(new ElementExtension { Tag = "Description", Id = "This.Id" }, nameScope, Label.TextProperty, description, grid));
                description.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, description, grid);
                description.FontSize = Scale(14);
                grid.Children.Add(description);

                var separator = new BoxView();
                Grid.SetRow(separator, 2);
                Grid.SetColumnSpan(separator, 4);
                separator.Margin = ScaleThickness(new Thickness(22, 0, 22, 0));
                separator.VerticalOptions = LayoutOptions.Center;
                // The separator height is a literal 1, not passed through Scale, so the line keeps
                // a constant one-unit thickness.
                separator.HeightRequest = 1;
                separator.BackgroundColor = (Color)ProvideObject(new StaticResourceExtension { Key = "BankingHeaderBorder" }, nameScope, VisualElement.BackgroundColorProperty, separator, grid);
                grid.Children.Add(separator);

                var contractTitle = new Label();
                Grid.SetRow(contractTitle, 3);
                Grid.SetColumnSpan(contractTitle, 4);
                contractTitle.Margin = ScaleThickness(new Thickness(22, 10, 0, 0));
                contractTitle.Text = Localize("ContractDetails");
                contractTitle.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                contractTitle.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, contractTitle, grid);
                contractTitle.FontSize = Scale(10);
                grid.Children.Add(contractTitle);

                // The contract rows come from the Elements of "This.ContractDetails" and are laid
                // out by the ItemsView using the template set just below.
                var contracts = new ItemsView();
                Grid.SetRow(contracts, 4);
                Grid.SetColumnSpan(contracts, 4);
                contracts.SetBinding(ItemsView.ItemsSourceProperty, ProvideValue<BindingBase>(new ElementExtension { Path = "Elements", Id = "This.ContractDetails" }, nameScope, ItemsView.ItemsSourceProperty, contracts, grid));
                contracts.Margin = ScaleThickness(new Thickness(22, 5, 22, 0));
                var contractTemplate = new DataTemplate();
                // Each contract row is built on demand by HireContractLineTemplate. Its parent chain is the template,
                // the list and the grid, followed by this loader's own parents, so value lookups
                // in a row can walk up to the card.
                var contractLoader = new HireContractLineTemplate { parentValues = WithParents(new object[] { contractTemplate, contracts, grid }), root = root };
                ((IDataTemplate)contractTemplate).LoadTemplate = contractLoader.LoadDataTemplate;
                contracts.SetValue(ItemsView.ItemTemplateProperty, contractTemplate);
                // The list's content is set to a StackLayout with zero spacing, so the rows stack
                // with no gaps.
                contracts.SetValue(ContentView.ContentProperty, new StackLayout { Spacing = 0 });
                grid.Children.Add(contracts);

                var benefitsTitle = new Label();
                Grid.SetRow(benefitsTitle, 5);
                Grid.SetColumnSpan(benefitsTitle, 4);
                benefitsTitle.Text = Localize("Benefits");
                benefitsTitle.Margin = ScaleThickness(new Thickness(22, 10, 22, 0));
                benefitsTitle.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                benefitsTitle.TextColor = (Color)ProvideObject(new StaticResourceExtension { Key = "DarkGrayText" }, nameScope, Label.TextColorProperty, benefitsTitle, grid);
                benefitsTitle.FontSize = Scale(10);
                grid.Children.Add(benefitsTitle);

                var benefits = new ItemsView();
                Grid.SetRow(benefits, 6);
                Grid.SetColumnSpan(benefits, 4);
                // The benefits list mirrors the contract list, bound to the Elements of
                // "This.Benefits". Its bottom margin of 20 leaves space at the foot of the card.
                benefits.SetBinding(ItemsView.ItemsSourceProperty, ProvideValue<BindingBase>(new ElementExtension { Path = "Elements", Id = "This.Benefits" }, nameScope, ItemsView.ItemsSourceProperty, benefits, grid));
                benefits.Margin = ScaleThickness(new Thickness(22, 5, 22, 20));
                var benefitTemplate = new DataTemplate();
                // Same chaining as the contract template, with HireBenefitLineTemplate building each benefit row.
                var benefitLoader = new HireBenefitLineTemplate { parentValues = WithParents(new object[] { benefitTemplate, benefits, grid }), root = root };
                ((IDataTemplate)benefitTemplate).LoadTemplate = benefitLoader.LoadDataTemplate;
                benefits.SetValue(ItemsView.ItemTemplateProperty, benefitTemplate);
                benefits.SetValue(ContentView.ContentProperty, new StackLayout { Spacing = 0 });
                grid.Children.Add(benefits);

                return grid;
            }

            /// <summary>
            /// Returns a new array with the given targets first and parentValues after them, so the
            /// nearest element comes first. For example, targets [label, stack, grid] with three
            /// parent values give six entries in that order. parentValues must already be set, or
            /// the length read fails.
            /// </summary>
            object[] WithParents(object[] targets)
            {
                var values = new object[targets.Length + parentValues.Length];
                Array.Copy(targets, values, targets.Length);
                Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);
                return values;
            }

            /// <summary>
            /// Each call creates a new provider with exactly two services. One is the value target,
            /// which carries the joined target chain and the property being set. The other is the
            /// name scope provider for the given scope.
            /// </summary>
            IServiceProvider Services(INameScope nameScope, object property, object[] targets)
            {
                var services = new XamlServiceProvider();
                services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(WithParents(targets), property));
                // The INameScopeProvider interface type is found by name on NameScopeProvider's
                // implemented interfaces, and the provider is registered under that type.
                services.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                return services;
            }

            /// <summary>
            /// This is the typed path, used where the extension implements
            /// IMarkupExtension&lt;T&gt;, such as bindings and commands. The value is returned
            /// without a cast.
            /// </summary>
            T ProvideValue<T>(IMarkupExtension<T> extension, INameScope nameScope, object property, params object[] targets)
            {
                return extension.ProvideValue(Services(nameScope, property, targets));
            }

            /// <summary>
            /// This is the untyped path, used for static resources, references and converters.
            /// Callers cast the object result to the type they need.
            /// </summary>
            object ProvideObject(IMarkupExtension extension, INameScope nameScope, object property, params object[] targets)
            {
                return extension.ProvideValue(Services(nameScope, property, targets));
            }

            /// <summary>
            /// The scaling and localizing helpers call ProvideValue with null, so these extensions
            /// run without a service provider or target chain.
            /// </summary>
            static double Scale(double value)
            {
                return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
            }

            static Thickness ScaleThickness(Thickness value)
            {
                return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
            }

            static GridLength ScaleGridLength(GridLength value)
            {
                return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
            }

            /// <summary>
            /// ToUpper is always true here, so every caption set through Localize in this card,
            /// such as "ContractDetails" and "Benefits", comes back upper-cased.
            /// </summary>
            static string Localize(string id)
            {
                return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null);
            }
        }
    }
}
