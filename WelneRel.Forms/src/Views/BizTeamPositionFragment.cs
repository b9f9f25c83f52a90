/*
 * Builds, in code, the visual tree for one business-team position card: a gradient header with an
 * icon, the name, the contract status and action buttons, then a white body with a description,
 * contract details and a benefits list. LoadDataTemplate creates a new Grid and NameScope on each
 * call and adds every child in turn. Each resource lookup, binding and command goes through small
 * helpers. All of them end in CreateServiceProvider, which gives markup extensions the target
 * property, the objects from the target outward (extended by parentValues) and the name scope.
 * Benefit rows come from a BenefitTemplate that inherits this chain plus the data template, items
 * view and grid.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamPositionFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		private sealed partial class PositionTemplate
		{
			/// <summary>
			/// Looked up once per type by reflection. Converter passes it as the target property
			/// whenever it resolves a converter resource.
			/// </summary>
			private static readonly PropertyInfo ConverterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter");
			/// <summary>
			/// The Command property of AsyncCommand. It is the target property when one action or
			/// prompt extension's command is provided for another extension's Command slot in the
			/// fire-button chain.
			/// </summary>
			private static readonly PropertyInfo AsyncCommandProperty = typeof(WelneRel.Forms.Xaml.AsyncCommand).GetRuntimeProperty("Command");

			/// <summary>
			/// Each call returns a new Grid with its own NameScope, so no element is shared between
			/// cards. Every helper call lists the element and then its ancestors from innermost to
			/// outermost, e.g. mcLabel, mcStackLayout, grid.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var nameScope = new Xamarin.Forms.Internals.NameScope();
				var grid = new Grid();
				// The scope is attached before any child is built, and this same nameScope
				// instance is handed to every helper's service provider.
				Xamarin.Forms.Internals.NameScope.SetNameScope(grid, nameScope);
				grid.Margin = ScaleThickness("0,0,0,10");
				grid.RowSpacing = 0d;
				grid.ColumnSpacing = 0d;
				grid.VerticalOptions = LayoutOptions.Center;
				// Four columns: a scaled 70 for the icon, a star column for the text, and scaled
				// 45 and 75 for the buttons. Star and Auto lengths use the plain converter, while
				// fixed lengths go through ScaleGridLength.
				var mcColumnDefinition = new ColumnDefinition { Width = ScaleGridLength("70") };
				grid.ColumnDefinitions.Add(mcColumnDefinition);
				var mcColumnDefinition1 = new ColumnDefinition
				{
					Width = (GridLength) new GridLengthTypeConverter { }.ConvertFromInvariantString("*")
				};
				grid.ColumnDefinitions.Add(mcColumnDefinition1);
				var mcColumnDefinition2 = new ColumnDefinition { Width = ScaleGridLength("45") };
				grid.ColumnDefinitions.Add(mcColumnDefinition2);
				var mcColumnDefinition3 = new ColumnDefinition { Width = ScaleGridLength("75") };
				grid.ColumnDefinitions.Add(mcColumnDefinition3);
				// Row 0 is the 100-high header. Rows 1 to 6 hold the description, separator,
				// details title, details, benefits title and benefits list, alternating between
				// Auto and fixed heights.
				var mcRowDefinition = new RowDefinition { Height = ScaleGridLength("100") };
				grid.RowDefinitions.Add(mcRowDefinition);
				var mcRowDefinition1 = new RowDefinition
				{
					Height = (GridLength) new GridLengthTypeConverter { }.ConvertFromInvariantString("Auto")
				};
				grid.RowDefinitions.Add(mcRowDefinition1);
				var mcRowDefinition2 = new RowDefinition { Height = ScaleGridLength("10") };
				grid.RowDefinitions.Add(mcRowDefinition2);
				var mcRowDefinition3 = new RowDefinition { Height = ScaleGridLength("22") };
				grid.RowDefinitions.Add(mcRowDefinition3);
				var mcRowDefinition4 = new RowDefinition
				{
					Height = (GridLength) new GridLengthTypeConverter { }.ConvertFromInvariantString("Auto")
				};
				grid.RowDefinitions.Add(mcRowDefinition4);
				var mcRowDefinition5 = new RowDefinition { Height = ScaleGridLength("22") };
				grid.RowDefinitions.Add(mcRowDefinition5);
				var mcRowDefinition6 = new RowDefinition
				{
					Height = (GridLength) new GridLengthTypeConverter { }.ConvertFromInvariantString("Auto")
				};
				grid.RowDefinitions.Add(mcRowDefinition6);
				var mcRowDefinition7 = new RowDefinition { Height = ScaleGridLength("22") };
				grid.RowDefinitions.Add(mcRowDefinition7);
				var mcRowDefinition8 = new RowDefinition
				{
					Height = (GridLength) new GridLengthTypeConverter { }.ConvertFromInvariantString("Auto")
				};
				grid.RowDefinitions.Add(mcRowDefinition8);

				// Header background across all four columns of row 0, with only the top corners
				// rounded; the body border further down rounds only the bottom corners. The start
				// and end colors are static resources resolved against this border and the grid.
				var mcBorder = new WelneRel.Forms.Xaml.Border();
				mcBorder.SetValue(Grid.ColumnSpanProperty, 4);
				mcBorder.SetValue(WelneRel.Forms.Xaml.Border.CornersProperty, WelneRel.Forms.Xaml.Corners.TopLeft | WelneRel.Forms.Xaml.Corners.TopRight);
				mcBorder.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(6));
				mcBorder.HeightRequest = Scale(100);
				mcBorder.StartColor = (Color) StaticResource("DealsBizTeamHeaderStart", nameScope, WelneRel.Forms.Xaml.Border.StartColorProperty, mcBorder, grid);
				mcBorder.EndColor = (Color) StaticResource("DealsBizTeamHeaderEnd", nameScope, WelneRel.Forms.Xaml.Border.EndColorProperty, mcBorder, grid);
				mcBorder.SetValue(WelneRel.Forms.Xaml.Border.AngleProperty, 180d);
				grid.Children.Add(mcBorder);

				var mcImage = new WelneRel.Forms.Xaml.Image();
				// No row or column is set, so the icon sits in column 0 of row 0, aligned to the
				// end next to the text column. ElementExtension builds the source binding from its
				// Tag and Id values.
				Bind(mcImage, Image.SourceProperty, new WelneRel.Forms.Xaml.ElementExtension { Tag = "Icon", Id = "This.Id" }, nameScope, grid);
				mcImage.WidthRequest = Scale(53);
				mcImage.HorizontalOptions = LayoutOptions.End;
				mcImage.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(mcImage);

				// Column 1 text stack: the position name, then the remaining-time label and the
				// expired label, each with its own IsRunning visibility binding.
				var mcStackLayout = new StackLayout();
				mcStackLayout.SetValue(Grid.ColumnProperty, 1);
				mcStackLayout.Spacing = Scale(2);
				mcStackLayout.Margin = ScaleThickness("10,0,0,0");
				mcStackLayout.VerticalOptions = LayoutOptions.Center;
				var mcLabel = new Label();
				Bind(mcLabel, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension { Id = "This.Id" }, nameScope, mcStackLayout, grid);
				mcLabel.TextColor = Color.White;
				mcLabel.FontSize = Scale(16);
				mcLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Bold);
				mcStackLayout.Children.Add(mcLabel);

				var mcLabel1 = new Label();
				// Visibility uses the "equals" converter resource with parameter "True" on
				// IsRunning. The next label uses the same path and converter key with "False".
				var runningBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "IsRunning", ConverterParameter = "True", Id = "This.ContractTerm.Value" };
				// The converter is assigned before Bind runs, because Bind calls ProvideValue on
				// the extension right away and sets the resulting binding.
				runningBinding.Converter = Converter("equals", nameScope, runningBinding, mcLabel1, mcStackLayout, grid);
				Bind(mcLabel1, VisualElement.IsVisibleProperty, runningBinding, nameScope, mcStackLayout, grid);
				var remainingBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "TimeRemaining", Id = "This.ContractTerm.Value" };
				remainingBinding.Converter = Converter("time", nameScope, remainingBinding, mcLabel1, mcStackLayout, grid);
				// The localized, upper-cased "Expires" text becomes the StringFormat applied to
				// the output of the "time" converter.
				remainingBinding.StringFormat = Localize("Expires", true);
				Bind(mcLabel1, Label.TextProperty, remainingBinding, nameScope, mcStackLayout, grid);
				mcLabel1.TextColor = Color.White;
				mcLabel1.FontSize = Scale(10);
				mcLabel1.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Black);
				mcStackLayout.Children.Add(mcLabel1);

				var mcLabel2 = new Label();
				var expiredBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "IsRunning", ConverterParameter = "False", Id = "This.ContractTerm.Value" };
				expiredBinding.Converter = Converter("equals", nameScope, expiredBinding, mcLabel2, mcStackLayout, grid);
				Bind(mcLabel2, VisualElement.IsVisibleProperty, expiredBinding, nameScope, mcStackLayout, grid);
				// Static text: only this label's visibility is bound, while the label above takes
				// its text from TimeRemaining.
				mcLabel2.Text = Localize("ContractExpiredCanReplace", true);
				mcLabel2.FontSize = Scale(10);
				mcLabel2.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Black);
				mcLabel2.TextColor = Color.White;
				mcStackLayout.Children.Add(mcLabel2);
				grid.Children.Add(mcStackLayout);

				// List button in column 2, passed through "notEquals" with Position.Value and
				// "Agent" for visibility. Its command navigates forward, as a fragment, to
				// BizTeamDetailsListFragment and passes on the binding context.
				var mcButton = new WelneRel.Forms.Xaml.Button();
				mcButton.SetValue(Grid.ColumnProperty, 2);
				mcButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
				var positionBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Value", ConverterParameter = "Agent", Id = "This.Position" };
				positionBinding.Converter = Converter("notEquals", nameScope, positionBinding, mcButton, grid);
				Bind(mcButton, VisualElement.IsVisibleProperty, positionBinding, nameScope, grid);
				var listNavigation = new WelneRel.Forms.Xaml.NavigateExtension
				{
					Mode = WelneRel.Forms.Xaml.NavigationMode.Fragment,
					Type = typeof(BizTeamDetailsListFragment),
					PassBindingContext = true,
					Operation = WelneRel.Forms.Xaml.NavigationOperation.Forward
				};
				mcButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ProvideCommand(listNavigation, nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, mcButton, grid));
				var mcImage1 = new WelneRel.Forms.Xaml.Image();
				// Image sources are converted from fixed strings with ImageSourceConverter rather
				// than bound.
				mcImage1.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("ViewLIST"));
				mcButton.Children.Add(mcImage1);
				grid.Children.Add(mcButton);

				// Fire button in column 3, made visible through "notEquals" against Status.Value
				// and "Active". The speed-up button below uses "equals" with the same path and
				// parameter.
				var mcButton1 = new WelneRel.Forms.Xaml.Button();
				mcButton1.SetValue(Grid.ColumnProperty, 3);
				mcButton1.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Deals-Fire");
				var fireStatusBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Value", ConverterParameter = "Active", Id = "This.Status" };
				fireStatusBinding.Converter = Converter("notEquals", nameScope, fireStatusBinding, mcButton1, grid);
				Bind(mcButton1, VisualElement.IsVisibleProperty, fireStatusBinding, nameScope, grid);
				// The command chain is built inside out. The reload action's command fills
				// fireAction.Command, the fire action's command fills firePrompt.Command, and the
				// prompt's command becomes the button's command. Each inner extension is fully set
				// before its outer one is asked, since ProvideCommand calls ProvideValue right
				// away.
				var reloadAction = new WelneRel.Forms.Xaml.ActionExtension { Id = "Parent.Parent.ReloadList" };
				var fireAction = new WelneRel.Forms.Xaml.ActionExtension();
				var firePrompt = new WelneRel.Forms.Xaml.PromptExtension();
				// This provider's objects run from fireAction outward through firePrompt, the
				// button and the grid, with AsyncCommandProperty as the target property.
				fireAction.Command = ProvideCommand(reloadAction, nameScope, AsyncCommandProperty, fireAction, firePrompt, mcButton1, grid);
				// Id is set after Command has been filled, but before the fire action is itself
				// asked for a command on the next line.
				fireAction.Id = "This.Fire.Value";
				firePrompt.Command = ProvideCommand(fireAction, nameScope, AsyncCommandProperty, firePrompt, mcButton1, grid);
				// The title is the raw string "AreYouSure"; it is not passed through Localize
				// here.
				firePrompt.Title = "AreYouSure";
				mcButton1.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ProvideCommand(firePrompt, nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, mcButton1, grid));
				mcButton1.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, Localize("Fire", true));
				mcButton1.BackgroundColor = (Color) StaticResource("DarkPurple", nameScope, VisualElement.BackgroundColorProperty, mcButton1, grid);
				mcButton1.HorizontalOptions = LayoutOptions.Start;
				mcButton1.VerticalOptions = LayoutOptions.Center;
				// The Border radius property is applied to the button. Its size and font size are
				// scaled like the other dimensions in this card.
				mcButton1.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8));
				mcButton1.WidthRequest = Scale(60);
				mcButton1.HeightRequest = Scale(38);
				mcButton1.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale(16));
				mcButton1.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Black);
				grid.Children.Add(mcButton1);

				// Speed-up button spanning columns 2 and 3, made visible through "equals" on
				// Status.Value and "Active". It navigates forward to DealsSpeedUpFragment with
				// Element set to the ContractTerm value, and sets no PassBindingContext.
				var mcButton2 = new WelneRel.Forms.Xaml.Button();
				mcButton2.SetValue(Grid.ColumnProperty, 2);
				mcButton2.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Deals-SpeedUp");
				mcButton2.SetValue(Grid.ColumnSpanProperty, 2);
				var speedUpStatusBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Value", ConverterParameter = "Active", Id = "This.Status" };
				speedUpStatusBinding.Converter = Converter("equals", nameScope, speedUpStatusBinding, mcButton2, grid);
				Bind(mcButton2, VisualElement.IsVisibleProperty, speedUpStatusBinding, nameScope, grid);
				var speedUpNavigation = new WelneRel.Forms.Xaml.NavigateExtension
				{
					Mode = WelneRel.Forms.Xaml.NavigationMode.Fragment,
					Type = typeof(DealsSpeedUpFragment),
					Element = "This.ContractTerm.Value",
					Operation = WelneRel.Forms.Xaml.NavigationOperation.Forward
				};
				mcButton2.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ProvideCommand(speedUpNavigation, nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, mcButton2, grid));
				mcButton2.BackgroundColor = Color.Transparent;
				mcButton2.HorizontalOptions = LayoutOptions.End;
				mcButton2.Margin = ScaleThickness("0,0,25,0");
				var mcImage2 = new WelneRel.Forms.Xaml.Image();
				mcImage2.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("SpeedUps.png"));
				mcButton2.Children.Add(mcImage2);
				grid.Children.Add(mcButton2);

				// Body background from row 1 downward across all columns: white, with only the
				// bottom corners rounded. It is added before the body content, so the later
				// children are drawn over it.
				var mcBorder1 = new WelneRel.Forms.Xaml.Border();
				mcBorder1.SetValue(Grid.RowProperty, 1);
				mcBorder1.SetValue(Grid.RowSpanProperty, 9);
				mcBorder1.SetValue(Grid.ColumnSpanProperty, 4);
				mcBorder1.SetValue(WelneRel.Forms.Xaml.Border.CornersProperty, WelneRel.Forms.Xaml.Corners.BottomLeft | WelneRel.Forms.Xaml.Corners.BottomRight);
				mcBorder1.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(6));
				mcBorder1.SetValue(VisualElement.BackgroundColorProperty, Color.White);
				mcBorder1.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("0,15,0,5"));
				grid.Children.Add(mcBorder1);

				var mcLabel3 = new Label();
				mcLabel3.SetValue(Grid.RowProperty, 1);
				mcLabel3.SetValue(Grid.ColumnSpanProperty, 4);
				mcLabel3.Margin = ScaleThickness("22,10,22,10");
				mcLabel3.VerticalOptions = LayoutOptions.Center;
				// Description text in row 1, bound through ElementExtension with Tag "Description"
				// and Id "This.Id".
				Bind(mcLabel3, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension { Tag = "Description", Id = "This.Id" }, nameScope, grid);
				mcLabel3.TextColor = (Color) StaticResource("DarkGrayText", nameScope, Label.TextColorProperty, mcLabel3, grid);
				mcLabel3.FontSize = Scale(14);
				grid.Children.Add(mcLabel3);

				// Divider in row 2 with an unscaled height of 1, inset by the same 22 on each side
				// as the text around it.
				var mcBoxView = new BoxView();
				mcBoxView.SetValue(Grid.RowProperty, 2);
				mcBoxView.SetValue(Grid.ColumnSpanProperty, 4);
				mcBoxView.Margin = ScaleThickness("22,0,22,0");
				mcBoxView.VerticalOptions = LayoutOptions.Center;
				mcBoxView.SetValue(VisualElement.HeightRequestProperty, 1d);
				mcBoxView.BackgroundColor = (Color) StaticResource("BankingHeaderBorder", nameScope, VisualElement.BackgroundColorProperty, mcBoxView, grid);
				grid.Children.Add(mcBoxView);

				var mcLabel4 = new Label();
				mcLabel4.SetValue(Grid.RowProperty, 3);
				mcLabel4.SetValue(Grid.ColumnSpanProperty, 4);
				mcLabel4.Text = Localize("ContractDetails", true);
				mcLabel4.Margin = ScaleThickness("22,10,22,0");
				mcLabel4.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Bold);
				mcLabel4.TextColor = (Color) StaticResource("DarkGrayText", nameScope, Label.TextColorProperty, mcLabel4, grid);
				mcLabel4.FontSize = Scale(10);
				grid.Children.Add(mcLabel4);

				// Details stack in row 4 with zero spacing. It holds the hire-fee and
				// contract-term lines, each a DottedLine with a localized left label and a bound
				// right value.
				var mcStackLayout2 = new StackLayout();
				mcStackLayout2.Spacing = 0d;
				mcStackLayout2.SetValue(Grid.RowProperty, 4);
				mcStackLayout2.SetValue(Grid.ColumnSpanProperty, 4);
				mcStackLayout2.Margin = ScaleThickness("22,3,22,0");

				var mcDottedLine = new WelneRel.Forms.Xaml.DottedLine();
				// Localize is called without toUpper here, unlike the section titles, so the left
				// labels keep their localized casing.
				mcDottedLine.SetValue(WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, Localize("HireFee"));
				Bind(mcDottedLine, WelneRel.Forms.Xaml.DottedLine.RightTextProperty, new WelneRel.Forms.Xaml.ElementExtension { Path = "Value", Id = "This.ContractDetails.HireFee" }, nameScope, mcStackLayout2, grid);
				mcDottedLine.LeftColor = (Color) StaticResource("Gray", nameScope, WelneRel.Forms.Xaml.DottedLine.LeftColorProperty, mcDottedLine, mcStackLayout2, grid);
				mcDottedLine.RightColor = (Color) StaticResource("Gray", nameScope, WelneRel.Forms.Xaml.DottedLine.RightColorProperty, mcDottedLine, mcStackLayout2, grid);
				mcDottedLine.HorizontalOptions = LayoutOptions.FillAndExpand;
				mcDottedLine.VerticalOptions = LayoutOptions.Center;
				mcStackLayout2.Children.Add(mcDottedLine);

				var mcDottedLine1 = new WelneRel.Forms.Xaml.DottedLine();
				mcDottedLine1.SetValue(WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, Localize("ContractTerm"));
				var termBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Value", Id = "This.ContractDetails.ContractTerm" };
				// The contract term uses the same "time" converter key as the header's remaining
				// time, while the hire fee is bound with no converter.
				termBinding.Converter = Converter("time", nameScope, termBinding, mcDottedLine1, mcStackLayout2, grid);
				Bind(mcDottedLine1, WelneRel.Forms.Xaml.DottedLine.RightTextProperty, termBinding, nameScope, mcStackLayout2, grid);
				mcDottedLine1.LeftColor = (Color) StaticResource("Gray", nameScope, WelneRel.Forms.Xaml.DottedLine.LeftColorProperty, mcDottedLine1, mcStackLayout2, grid);
				mcDottedLine1.RightColor = (Color) StaticResource("Gray", nameScope, WelneRel.Forms.Xaml.DottedLine.RightColorProperty, mcDottedLine1, mcStackLayout2, grid);
				mcDottedLine1.HorizontalOptions = LayoutOptions.FillAndExpand;
				mcDottedLine1.VerticalOptions = LayoutOptions.Center;
				mcStackLayout2.Children.Add(mcDottedLine1);
				grid.Children.Add(mcStackLayout2);

				var mcLabel5 = new Label();
				mcLabel5.SetValue(Grid.RowProperty, 5);
				mcLabel5.SetValue(Grid.ColumnSpanProperty, 4);
				mcLabel5.Text = Localize("Benefits", true);
				mcLabel5.Margin = ScaleThickness("22,10,22,0");
				mcLabel5.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?) WelneRel.Forms.Xaml.FontType.Bold);
				mcLabel5.TextColor = (Color) StaticResource("DarkGrayText", nameScope, Label.TextColorProperty, mcLabel5, grid);
				mcLabel5.FontSize = Scale(10);
				grid.Children.Add(mcLabel5);

				// Benefits list in row 6, bound to the Elements path of This.Benefits. Each item
				// is produced by BenefitTemplate.
				var mcItemsView = new WelneRel.Forms.Xaml.ItemsView();
				mcItemsView.SetValue(Grid.RowProperty, 6);
				mcItemsView.SetValue(Grid.ColumnSpanProperty, 4);
				Bind(mcItemsView, WelneRel.Forms.Xaml.ItemsView.ItemsSourceProperty, new WelneRel.Forms.Xaml.ElementExtension { Path = "Elements", Id = "This.Benefits" }, nameScope, grid);
				mcItemsView.Margin = ScaleThickness("22,3,22,20");
				var mcDataTemplate = new DataTemplate();
				var benefitTemplate = new BenefitTemplate();
				// BenefitTemplate gets this card's object chain extended by the data template, the
				// items view and the grid, so each benefit row's service providers list its full
				// ancestry. root is handed over unchanged.
				benefitTemplate.parentValues = WithParents(mcDataTemplate, mcItemsView, grid);
				benefitTemplate.root = root;
				((Xamarin.Forms.Internals.IDataTemplate) mcDataTemplate).LoadTemplate = new Func<object>(benefitTemplate.LoadDataTemplate);
				mcItemsView.SetValue(WelneRel.Forms.Xaml.ItemsView.ItemTemplateProperty, mcDataTemplate);
				// An empty StackLayout with zero spacing is assigned as the items view's content.
				var mcStackLayout3 = new StackLayout();
				mcStackLayout3.Spacing = 0d;
				mcItemsView.SetValue(ContentView.ContentProperty, mcStackLayout3);
				grid.Children.Add(mcItemsView);
				// The result is typed as object, the same shape as the Func<object> that
				// LoadTemplate takes for BenefitTemplate above.
				return grid;
			}

			/// <summary>
			/// Appends parentValues after the given objects, keeping the innermost-first order.
			/// Example: objects [label, stack, grid] with two parent values give a five-element
			/// array: label, stack, grid, then both parent values.
			/// </summary>
			private object[] WithParents(params object[] objects)
			{
				var objectAndParents = new object[objects.Length + parentValues.Length];
				Array.Copy(objects, 0, objectAndParents, 0, objects.Length);
				Array.Copy(parentValues, 0, objectAndParents, objects.Length, parentValues.Length);
				return objectAndParents;
			}

			/// <summary>
			/// Registers two services: an IProvideValueTarget whose object list is the given
			/// objects plus parentValues, with targetProperty as its property, and an
			/// INameScopeProvider carrying nameScope. The interface type used as that service key
			/// is found by name from NameScopeProvider.
			/// </summary>
			private IServiceProvider CreateServiceProvider(Xamarin.Forms.Internals.INameScope nameScope, object targetProperty, params object[] objects)
			{
				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(WithParents(objects), targetProperty));
				serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
				return serviceProvider;
			}

			/// <summary>
			/// Resolves key through StaticResourceExtension with the object chain as context.
			/// Callers cast the result to Color or IValueConverter, so a resource of another type
			/// fails at that cast.
			/// </summary>
			private object StaticResource(string key, Xamarin.Forms.Internals.INameScope nameScope, object targetProperty, params object[] objects)
			{
				return new StaticResourceExtension { Key = key }.ProvideValue(CreateServiceProvider(nameScope, targetProperty, objects));
			}

			/// <summary>
			/// A converter lookup is a StaticResource call with BindingExtension.Converter as the
			/// target property. Its objects start with the binding extension, then the element and
			/// its ancestors.
			/// </summary>
			private IValueConverter Converter(string key, Xamarin.Forms.Internals.INameScope nameScope, params object[] objects)
			{
				return (IValueConverter) StaticResource(key, nameScope, ConverterProperty, objects);
			}

			/// <summary>
			/// Puts target in front of parents, so the provider's object list begins with the
			/// element being bound. The extension is asked for its BindingBase right away, so its
			/// properties must be final before this call.
			/// </summary>
			private void Bind(BindableObject target, BindableProperty property, WelneRel.Forms.Xaml.ElementExtension extension, Xamarin.Forms.Internals.INameScope nameScope, params object[] parents)
			{
				var objects = new object[parents.Length + 1];
				objects[0] = target;
				Array.Copy(parents, 0, objects, 1, parents.Length);
				BindingBase binding = ((IMarkupExtension<BindingBase>) extension).ProvideValue(CreateServiceProvider(nameScope, property, objects));
				target.SetBinding(property, binding);
			}

			/// <summary>
			/// The command is provided once, while the tree is built, with the given target
			/// property and object chain.
			/// </summary>
			private ICommand ProvideCommand(IMarkupExtension<ICommand> extension, Xamarin.Forms.Internals.INameScope nameScope, object targetProperty, params object[] objects)
			{
				return extension.ProvideValue(CreateServiceProvider(nameScope, targetProperty, objects));
			}

			/// <summary>
			/// This and the other scale helpers pass a null service provider, so these extensions
			/// get no target, parents or name scope.
			/// </summary>
			private static double Scale(double value)
			{
				return ((IMarkupExtension<double>) new WelneRel.Forms.Xaml.ScaleExtension { Value = value }).ProvideValue(null);
			}

			/// <summary>
			/// Parses a thickness string with ThicknessTypeConverter, where "22,10,22,0" means left
			/// 22, top 10, right 22 and bottom 0, then scales the result.
			/// </summary>
			private static Thickness ScaleThickness(string value)
			{
				return ((IMarkupExtension<Thickness>) new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = (Thickness) new ThicknessTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
			}

			/// <summary>
			/// Parses the string as a GridLength first. In this template only absolute numbers such
			/// as "70" are passed here.
			/// </summary>
			private static GridLength ScaleGridLength(string value)
			{
				return ((IMarkupExtension<GridLength>) new WelneRel.Forms.Xaml.ScaleGridLengthExtension { Value = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString(value) }).ProvideValue(null);
			}

			/// <summary>
			/// toUpper defaults to false. Section titles, the Expires format and the Fire button
			/// text pass true.
			/// </summary>
			private static string Localize(string id, bool toUpper = false)
			{
				return ((IMarkupExtension<string>) new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = toUpper, Id = id }).ProvideValue(null);
			}
		}
	}
}
