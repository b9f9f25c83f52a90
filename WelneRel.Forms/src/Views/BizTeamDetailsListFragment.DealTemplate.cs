/*
 * Builds in code the list-row cell for a deal: a ViewCell holding a two-column Grid with a rounded
 * white card, an icon, and a stack with a bold name and caption-value lines for pay, term,
 * frequency and required wins. Each LoadDataTemplate call creates a fresh NameScope for its cell.
 * Every binding or resource it resolves gets a service provider built from that scope and the
 * object chain from the target up to the cell, followed by parentValues. Sizes pass through scale
 * extensions and captions through a localize extension.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : MaskedContentView
	{
		private sealed partial class DataTemplateLoader
		{
			/// <summary>
			/// Replaced on every LoadDataTemplate call, so service providers built afterwards carry
			/// the scope of the most recent cell.
			/// </summary>
			NameScope nameScope;

			internal object LoadDataTemplate()
			{
				nameScope = new NameScope();
				var cell = new ViewCell();
				// The scope is attached before any child is built, so every name lookup made while
				// building this cell resolves against this cell's scope.
				NameScope.SetNameScope(cell, nameScope);

				var grid = new Grid
				{
					Padding = ScaleThickness("15,5"),
					RowSpacing = 0,
					ColumnSpacing = 0,
					VerticalOptions = LayoutOptions.Center
				};
				// Column 0 holds the icon at a scaled width of 70, and column 1 takes the
				// remaining width for the text stack.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("70") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength("100") });

				var border = new WelneRel.Forms.Xaml.Border();
				// Spanning both columns makes the border the card background behind the icon and
				// the details.
				Grid.SetColumnSpan(border, 2);
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(4));
				border.HeightRequest = Scale(100);
				// The target chain is listed nearest first (border, grid, cell), so the resource
				// lookup can walk outward through the parents.
				border.BorderColor = (Color)StaticResource("Opacity20", WelneRel.Forms.Xaml.Border.BorderColorProperty, border, grid, cell);
				border.BackgroundColor = Color.White;
				grid.Children.Add(border);

				var icon = new WelneRel.Forms.Xaml.Image();
				icon.SetBinding(Xamarin.Forms.Image.SourceProperty, Element(new ElementExtension { Tag = "Icon", Id = "This.Id" }, Xamarin.Forms.Image.SourceProperty, icon, grid, cell));
				icon.WidthRequest = Scale(53);
				icon.HorizontalOptions = LayoutOptions.End;
				icon.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(icon);

				var details = new StackLayout
				{
					Spacing = Scale(2),
					Margin = ScaleThickness("10,0,0,0"),
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(details, 1);

				var name = new Label();
				name.SetBinding(Label.TextProperty, Element(new ElementExtension { Id = "This.Id" }, Label.TextProperty, name, details, grid, cell));
				name.TextColor = (Color)StaticResource("Gray", Label.TextColorProperty, name, details, grid, cell);
				name.FontSize = Scale(16);
				name.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				details.Children.Add(name);

				details.Children.Add(CreateDetail("PayOut", "This.PerHourFee", "Gray", details, grid, cell));
				details.Children.Add(CreateDetail("ContractTerm", "This.ContractTerm", "Gray", details, grid, cell));
				details.Children.Add(CreateDetail("PayFrequency", "This.PayFreq", "Gray", details, grid, cell));

				// Hidden while the required number of wins is zero
				var totalWins = CreateDetail("TotalWinRequirement", "This.TotalWins", "DealsHeaderEnd", details, grid, cell);
				var visibility = new ElementExtension { Path = "Value" };
				// The property being set is BindingExtension.Converter, found by reflection and
				// passed as the target property for the resource lookup.
				visibility.Converter = (IValueConverter)StaticResource("notEquals", typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter"), visibility, totalWins, details, grid, cell);
				// The parameter is the string "0", so the comparison follows whatever the
				// converter does with a string argument.
				visibility.ConverterParameter = "0";
				visibility.Id = "This.TotalWins";
				totalWins.SetBinding(VisualElement.IsVisibleProperty, Element(visibility, VisualElement.IsVisibleProperty, totalWins, details, grid, cell));
				details.Children.Add(totalWins);

				grid.Children.Add(details);
				cell.View = grid;
				return cell;
			}

			/// <summary>
			/// Produces one line such as the localized "PayOut" caption, then ": ", then the bound
			/// Value of the item named by valueId. Callers pass the stack, grid and cell so the
			/// label's parent chain can be prepended.
			/// </summary>
			MultiLabel CreateDetail(string titleId, string valueId, string colorKey, StackLayout details, Grid grid, ViewCell cell)
			{
				var label = new MultiLabel();
				label.SetValue(MultiLabel.Value1Property, Localize(titleId));
				label.SetValue(MultiLabel.Value2Property, ": ");
				label.SetBinding(MultiLabel.Value3Property, Element(new ElementExtension { Path = "Value", Id = valueId }, MultiLabel.Value3Property, label, details, grid, cell));
				label.TextColor = (Color)StaticResource(colorKey, Label.TextColorProperty, label, details, grid, cell);
				label.FontSize = Scale(10);
				label.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
				return label;
			}

			BindingBase Element(ElementExtension extension, object targetProperty, params object[] targets)
			{
				// The extension's own ProvideValue resolves the binding against the supplied
				// target and scope.
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(targetProperty, targets));
			}

			object StaticResource(string key, object targetProperty, params object[] targets)
			{
				var extension = new StaticResourceExtension { Key = key };
				return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(targetProperty, targets));
			}

			IServiceProvider CreateServiceProvider(object targetProperty, object[] targets)
			{
				// Builds the parent chain as targets followed by parentValues. For example, four
				// targets and two parentValues give six entries, nearest first.
				var parents = new object[targets.Length + parentValues.Length];
				Array.Copy(targets, 0, parents, 0, targets.Length);
				Array.Copy(parentValues, 0, parents, targets.Length, parentValues.Length);
				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
				// The INameScopeProvider interface type is found by name from NameScopeProvider
				// and used as the registration key.
				serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
				return serviceProvider;
			}

			static string Localize(string id)
			{
				// A null service provider is passed, so localizing and scaling do not depend on
				// the element tree.
				return ((IMarkupExtension<string>)new LocalizeExtension { Id = id }).ProvideValue(null);
			}

			static double Scale(double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
			}

			static Thickness ScaleThickness(string value)
			{
				var extension = new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			static GridLength ScaleGridLength(string value)
			{
				var extension = new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}
		}
	}
}
