/*
 * Builds in code a list cell for one benefit group. The cell is a ViewCell holding a three-row,
 * two-column Grid, which contains a bordered white background, an icon, an upper-cased name label,
 * a localized caption and an items view of the group's benefits. LoadDataTemplate is the entry
 * point, and every value it takes from a markup extension goes through helpers that build a
 * service provider from the shared name scope, the target property and an ancestor chain. That
 * chain is the local ancestors followed by parentValues, so both fields must be set before
 * LoadDataTemplate runs, and the nested BenefitItemTemplate receives its chain the same way.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		private sealed partial class BenefitGroupTemplate
		{
			/// <summary>
			/// Ancestors outside this cell, appended after the local ones by ParentChain; must be
			/// non-null before loading, because ParentChain reads its Length.
			/// </summary>
			internal object[] parentValues;
			/// <summary>
			/// Handed on unchanged to the nested item loader.
			/// </summary>
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate()
			{
				var cell = new ViewCell();
				// A single scope is attached to the cell, the grid and the items stack, so every
				// extension resolves names against the same scope.
				var nameScope = new NameScope();
				NameScope.SetNameScope(cell, nameScope);

				var grid = new Grid();
				NameScope.SetNameScope(grid, nameScope);
				grid.Padding = ScaleThickness(new Thickness(15, 5));
				grid.RowDefinitions.Add(new RowDefinition());
				// Rows 0 and 2 keep the default height and row 1 is a scaled fixed 20; column 0 is
				// a scaled fixed 100 and column 1 takes the rest.
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(20)) });
				grid.RowDefinitions.Add(new RowDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(100)) });
				grid.ColumnDefinitions.Add(new ColumnDefinition());

				var border = new WelneRel.Forms.Xaml.Border();
				// Spans every row and column and is added first, so the later children are drawn
				// over it.
				Grid.SetColumnSpan(border, 2);
				Grid.SetRowSpan(border, 3);
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(4));
				border.BorderColor = (Color)StaticResource("Opacity20", nameScope, WelneRel.Forms.Xaml.Border.BorderColorProperty, border, grid, cell);
				border.SetValue(VisualElement.BackgroundColorProperty, Color.White);
				grid.Children.Add(border);

				var icon = new Image();
				icon.Margin = ScaleThickness(new Thickness(0, 10, 0, 0));
				// Sits in row 0, column 0 by default and shares that cell of the grid with nothing
				// else.
				icon.SetBinding(Image.SourceProperty, ElementBinding(new WelneRel.Forms.Xaml.ElementExtension { Path = "Id", Tag = "Icon" }, nameScope, Image.SourceProperty, icon, grid, cell));
				icon.HeightRequest = Scale(100);
				icon.WidthRequest = Scale(100);
				icon.HorizontalOptions = LayoutOptions.Start;
				icon.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(icon);

				var nameLabel = new Label();
				Grid.SetColumn(nameLabel, 1);
				nameLabel.SetBinding(Label.TextProperty, ElementBinding(new WelneRel.Forms.Xaml.ElementExtension { Path = "Id", ToUpper = true }, nameScope, Label.TextProperty, nameLabel, grid, cell));
				nameLabel.TextColor = (Color)StaticResource("Gray", nameScope, Label.TextColorProperty, nameLabel, grid, cell);
				nameLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Italic);
				nameLabel.FontSize = Scale(16);
				nameLabel.HorizontalTextAlignment = TextAlignment.Start;
				nameLabel.VerticalTextAlignment = TextAlignment.Center;
				grid.Children.Add(nameLabel);

				var benefitsLabel = new Label();
				Grid.SetRow(benefitsLabel, 1);
				Grid.SetColumnSpan(benefitsLabel, 2);
				// Resolved with a null service provider, so the extension gets no target or name
				// scope.
				benefitsLabel.Text = ((IMarkupExtension<string>)new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Benefits" }).ProvideValue(null);
				benefitsLabel.TextColor = (Color)StaticResource("Gray", nameScope, Label.TextColorProperty, benefitsLabel, grid, cell);
				benefitsLabel.FontSize = Scale(9);
				benefitsLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
				benefitsLabel.Margin = ScaleThickness(new Thickness(17, 0));
				benefitsLabel.VerticalTextAlignment = TextAlignment.End;
				grid.Children.Add(benefitsLabel);

				var benefitsView = new WelneRel.Forms.Xaml.ItemsView();
				Grid.SetRow(benefitsView, 2);
				Grid.SetColumnSpan(benefitsView, 2);
				benefitsView.SetBinding(WelneRel.Forms.Xaml.ItemsView.ItemsSourceProperty, ElementBinding(new WelneRel.Forms.Xaml.ElementExtension { Path = "Elements", Filter = "Visible", FilterParameter = "1", Id = "This.Benefits" }, nameScope, WelneRel.Forms.Xaml.ItemsView.ItemsSourceProperty, benefitsView, grid, cell));
				benefitsView.SetValue(View.MarginProperty, ScaleThickness(new Thickness(15, 3, 15, 0)));

				// The nested loader's chain includes itemTemplate itself, so it can only be built
				// after the DataTemplate exists; it is assigned before the template is attached to
				// benefitsView.
				var itemLoader = new BenefitItemTemplate { root = root };
				var itemTemplate = new DataTemplate(itemLoader.LoadDataTemplate);
				itemLoader.parentValues = ParentChain(itemTemplate, benefitsView, grid, cell);
				benefitsView.SetValue(WelneRel.Forms.Xaml.ItemsView.ItemTemplateProperty, itemTemplate);

				var itemsStack = new StackLayout();
				NameScope.SetNameScope(itemsStack, nameScope);
				itemsStack.Spacing = Scale(5);
				// The stack becomes the items view's content and joins the shared name scope.
				benefitsView.SetValue(ContentView.ContentProperty, itemsStack);
				grid.Children.Add(benefitsView);

				cell.View = grid;
				return cell;
			}

			/// <summary>
			/// Orders ancestors nearest first: for local (icon, grid, cell) and two parentValues
			/// p0, p1, the result is icon, grid, cell, p0, p1.
			/// </summary>
			private object[] ParentChain(params object[] ancestors)
			{
				var chain = new object[ancestors.Length + parentValues.Length];
				Array.Copy(ancestors, 0, chain, 0, ancestors.Length);
				Array.Copy(parentValues, 0, chain, ancestors.Length, parentValues.Length);
				return chain;
			}

			/// <summary>
			/// Registers the target provider with the full chain and property, and a name scope
			/// provider keyed by the INameScopeProvider interface, looked up by reflection on
			/// NameScopeProvider.
			/// </summary>
			private IServiceProvider CreateServiceProvider(NameScope nameScope, BindableProperty property, params object[] ancestors)
			{
				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(ParentChain(ancestors), property));
				serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
				return serviceProvider;
			}

			private object StaticResource(string key, NameScope nameScope, BindableProperty property, params object[] ancestors)
			{
				// Each call builds a fresh extension and provider, so nothing is cached between
				// lookups.
				return ((IMarkupExtension)new StaticResourceExtension { Key = key }).ProvideValue(CreateServiceProvider(nameScope, property, ancestors));
			}

			private BindingBase ElementBinding(WelneRel.Forms.Xaml.ElementExtension extension, NameScope nameScope, BindableProperty property, params object[] ancestors)
			{
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(nameScope, property, ancestors));
			}

			/// <summary>
			/// Like the other Scale helpers, it passes a null service provider, so the result
			/// depends only on the input value.
			/// </summary>
			private static double Scale(double value)
			{
				return ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = value }).ProvideValue(null);
			}

			private static Thickness ScaleThickness(Thickness value)
			{
				return ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = value }).ProvideValue(null);
			}

			private static GridLength ScaleGridLength(GridLength value)
			{
				return ((IMarkupExtension<GridLength>)new WelneRel.Forms.Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue(null);
			}
		}
	}
}
