/*
 * Builds the visual tree of one shop item cell in code: a ViewCell holding a five-row grid with a
 * full-height background image, two title lines, a juice amount, a sale countdown, a resource list
 * and two buttons. Most values come from markup extensions used directly. SetElementBinding,
 * ProvideResource and ProvideCommand each pass the element, its ancestors (innermost first) and
 * one shared name scope into CreateServiceProvider, which appends parentValues and wraps
 * everything for the extension. Sizes, margins and grid lengths are passed through the Scaled
 * helpers before use.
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
	public partial class ShopView : Grid
	{
		private sealed partial class ShopItemTemplate
		{
			/// <summary>
			/// Returns the finished ViewCell typed as object. Every element is created, configured
			/// and added to its container before cell.View is assigned at the end.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new ViewCell();
				// A single name scope is attached to both the cell and the root grid and passed to
				// every extension, so all lookups from this cell resolve against the same scope.
				var namescope = new NameScope();
				NameScope.SetNameScope(cell, namescope);

				var grid = new Grid();
				NameScope.SetNameScope(grid, namescope);
				grid.SetValue(View.MarginProperty, ScaledThickness(new Thickness(0, 10, 0, 0)));
				grid.SetValue(VisualElement.WidthRequestProperty, Scaled(330d));
				grid.SetValue(VisualElement.HeightRequestProperty, Scaled(375d));
				grid.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
				grid.SetValue(Grid.RowSpacingProperty, 0d);
				// The first three rows use the default RowDefinition height, which is star-sized
				// in Xamarin.Forms, and share whatever height the two fixed rows leave over. Row 3
				// is 38 scaled units and row 4 is 174.
				grid.RowDefinitions.Add(new RowDefinition());
				grid.RowDefinitions.Add(new RowDefinition());
				grid.RowDefinitions.Add(new RowDefinition());
				RowDefinition rowDefinition = new RowDefinition();
				rowDefinition.SetValue(RowDefinition.HeightProperty, ScaledGridLength(new GridLength(38)));
				grid.RowDefinitions.Add(rowDefinition);
				var rowDefinition2 = new RowDefinition();
				rowDefinition2.SetValue(RowDefinition.HeightProperty, ScaledGridLength(new GridLength(174)));
				grid.RowDefinitions.Add(rowDefinition2);

				var image = new WelneRel.Forms.Xaml.Image();
				// Spanning all five rows makes this image the background of the whole card. It is
				// added first, so the elements added after it are drawn above it.
				image.SetValue(Grid.RowSpanProperty, 5);
				SetElementBinding(image, Image.SourceProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "BannerSquare",
					ToUpper = true,
					Id = "This.TextKey"
				}, namescope, grid, cell);
				grid.Children.Add(image);

				// No Grid.Row is set, so this label sits in row 0. Its margin has a bottom of -10
				// scaled units, which pulls it toward the second line in row 1.
				var label = new Label();
				SetElementBinding(label, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "Line1",
					ToUpper = true,
					Id = "This.TextKey"
				}, namescope, grid, cell);
				// The colour binding leaves ToUpper unset, while the text bindings on the same
				// TextKey set it to true.
				SetElementBinding(label, Label.TextColorProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "Line1Color",
					Id = "This.TextKey"
				}, namescope, grid, cell);
				label.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label.SetValue(Label.FontSizeProperty, Scaled(34d));
				label.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				label.SetValue(View.MarginProperty, ScaledThickness(new Thickness(0, 10, 0, -10)));
				grid.Children.Add(label);

				var label4 = new Label();
				label4.SetValue(Grid.RowProperty, 1);
				SetElementBinding(label4, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "Line2",
					ToUpper = true,
					Id = "This.TextKey"
				}, namescope, grid, cell);
				SetElementBinding(label4, Label.TextColorProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "Line2Color",
					Id = "This.TextKey"
				}, namescope, grid, cell);
				label4.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label4.SetValue(Label.FontSizeProperty, Scaled(34d));
				label4.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				grid.Children.Add(label4);

				var stackLayout = new StackLayout();
				stackLayout.SetValue(Grid.RowProperty, 2);
				stackLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				stackLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
				stackLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
				var image2 = new Image();
				image2.SetValue(Image.SourceProperty, ImageSource.FromFile("JuiceIcon"));
				image2.SetValue(VisualElement.WidthRequestProperty, Scaled(30d));
				image2.SetValue(VisualElement.HeightRequestProperty, Scaled(30d));
				image2.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				image2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				stackLayout.Children.Add(image2);
				// The label's text binds to Id "This.Juice", but its colour binds to the
				// Line3Color tag of "This.TextKey". Its parent list therefore starts with the
				// stack layout before grid and cell.
				var item = new Label();
				SetElementBinding(item, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Id = "This.Juice"
				}, namescope, stackLayout, grid, cell);
				SetElementBinding(item, Label.TextColorProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Tag = "Line3Color",
					Id = "This.TextKey"
				}, namescope, stackLayout, grid, cell);
				item.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				item.SetValue(Label.FontSizeProperty, Scaled(30d));
				item.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				item.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				stackLayout.Children.Add(item);
				grid.Children.Add(stackLayout);

				var label7 = new Label();
				label7.SetValue(Grid.RowProperty, 3);
				// The extension is built step by step instead of with an initializer because the
				// converter lookup below needs a reference to the extension object itself.
				WelneRel.Forms.Xaml.ElementExtension elementExtension9 = new WelneRel.Forms.Xaml.ElementExtension();
				elementExtension9.Path = "TimeRemaining";
				// For this resource lookup the target object is the binding extension and the
				// target property is the Converter property of BindingExtension, obtained by
				// reflection. label7, grid and cell follow as the ancestors. The resource stored
				// under "time" must be an IValueConverter, or the cast throws.
				elementExtension9.Converter = (IValueConverter)ProvideResource("time", namescope, typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter"), elementExtension9, label7, grid, cell);
				elementExtension9.Id = "This.TimerLink.Value.SalesTimer";
				SetElementBinding(label7, Label.TextProperty, elementExtension9, namescope, grid, cell);
				label7.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label7.SetValue(Label.FontSizeProperty, Scaled(20d));
				label7.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				label7.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				// The colour is resolved once from the "GreenGradient" static resource and
				// assigned directly. Unlike the bound colours above, it does not follow later
				// changes in the data.
				label7.TextColor = (Color)ProvideResource("GreenGradient", namescope, Label.TextColorProperty, label7, grid, cell);
				grid.Children.Add(label7);

				var grid3 = new Grid();
				grid3.SetValue(Grid.RowProperty, 4);
				grid3.SetValue(VisualElement.WidthRequestProperty, Scaled(245d));
				grid3.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				grid3.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				grid3.SetValue(Grid.ColumnSpacingProperty, 0d);
				grid3.SetValue(Grid.RowSpacingProperty, 0d);
				// The inner grid has a 28-unit header row, four default star rows for the
				// resources (rows 1 to 4) and a final 2-star row for the buttons. Each default
				// star row gets half the height of the button row.
				var rowDefinition4 = new RowDefinition();
				rowDefinition4.SetValue(RowDefinition.HeightProperty, ScaledGridLength(new GridLength(28)));
				grid3.RowDefinitions.Add(rowDefinition4);
				grid3.RowDefinitions.Add(new RowDefinition());
				grid3.RowDefinitions.Add(new RowDefinition());
				grid3.RowDefinitions.Add(new RowDefinition());
				grid3.RowDefinitions.Add(new RowDefinition());
				grid3.RowDefinitions.Add(new RowDefinition
				{
					Height = new GridLength(2, GridUnitType.Star)
				});
				// Column 0 is a fixed 20 scaled units for the resource icons. Column 1 takes the
				// remaining width for the dotted lines.
				var columnDefinition = new ColumnDefinition();
				columnDefinition.SetValue(ColumnDefinition.WidthProperty, ScaledGridLength(new GridLength(20)));
				grid3.ColumnDefinitions.Add(columnDefinition);
				grid3.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = GridLength.Star
				});
				var label9 = new Label();
				label9.SetValue(Grid.ColumnSpanProperty, 2);
				label9.SetValue(Label.TextProperty, Localized("ResourcesAndMore"));
				label9.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Bold);
				label9.SetValue(Label.FontSizeProperty, Scaled(10d));
				label9.SetValue(VisualElement.HeightRequestProperty, Scaled(12d));
				label9.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				grid3.Children.Add(label9);

				// Each path reaches one step further along the linked Elements list. The loop maps
				// index i to grid row i + 1: index 0 with "First" goes to row 1, and index 3 with
				// ".Next.Next.Next" goes to row 4. A fifth entry would land in row 5 and share
				// that row with the buttons.
				string[] itemIds =
				{
					"This.ItemsList.Elements.First",
					"This.ItemsList.Elements.First.Next",
					"This.ItemsList.Elements.First.Next.Next",
					"This.ItemsList.Elements.First.Next.Next.Next"
				};
				for (int index = 0; index < itemIds.Length; index++)
				{
					AddResourceRow(grid3, index + 1, itemIds[index], namescope, grid, cell);
				}

				var stackLayout3 = new StackLayout();
				stackLayout3.SetValue(Grid.RowProperty, 5);
				stackLayout3.SetValue(Grid.ColumnSpanProperty, 2);
				stackLayout3.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				stackLayout3.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				stackLayout3.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);

				// Two of these buttons appear in the row. Each holds its content in Children and
				// gets its command from a markup extension resolved against this button and its
				// ancestors.
				var border = new WelneRel.Forms.Xaml.Button();
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scaled(8d));
				border.SetValue(VisualElement.WidthRequestProperty, Scaled(94d));
				border.SetValue(VisualElement.HeightRequestProperty, Scaled(41d));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderColorProperty, Color.White);
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scaled(3d));
				border.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
				// The navigation extension is set to Popup mode with the Replace operation and
				// PassBindingContext enabled, targeting ShopItemDetailView. The command it
				// provides is stored on the button's CommandProperty.
				WelneRel.Forms.Xaml.NavigateExtension navigateExtension = new WelneRel.Forms.Xaml.NavigateExtension();
				navigateExtension.Mode = WelneRel.Forms.Xaml.NavigationMode.Popup;
				navigateExtension.Type = typeof(ShopItemDetailView);
				navigateExtension.PassBindingContext = true;
				navigateExtension.Operation = WelneRel.Forms.Xaml.NavigationOperation.Replace;
				border.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ProvideCommand(navigateExtension, namescope, border, stackLayout3, grid3, grid, cell));
				var label12 = new Label();
				label12.SetValue(Label.TextProperty, Localized("SeeMore"));
				label12.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label12.SetValue(Label.FontSizeProperty, Scaled(13d));
				label12.SetValue(Label.TextColorProperty, Color.White);
				label12.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				label12.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				border.Children.Add(label12);
				stackLayout3.Children.Add(border);

				var border5 = new WelneRel.Forms.Xaml.Button();
				border5.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scaled(8d));
				border5.SetValue(VisualElement.WidthRequestProperty, Scaled(100d));
				border5.SetValue(VisualElement.HeightRequestProperty, Scaled(44d));
				border5.SetValue(VisualElement.BackgroundColorProperty, Color.White);
				// The purchase extension is used with no properties set, so its command depends
				// only on what it reads through the service provider, such as the button and its
				// ancestors.
				WelneRel.Forms.Xaml.PurchaseExtension purchaseExtension = new WelneRel.Forms.Xaml.PurchaseExtension();
				border5.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ProvideCommand(purchaseExtension, namescope, border5, stackLayout3, grid3, grid, cell));
				var stackLayout5 = new StackLayout();
				stackLayout5.SetValue(StackLayout.SpacingProperty, 0d);
				stackLayout5.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				var label14 = new Label();
				label14.SetValue(Label.TextProperty, Localized("Buy"));
				label14.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label14.SetValue(Label.FontSizeProperty, Scaled(13d));
				// The parent chain for this lookup runs from label14 outward through stackLayout5,
				// border5, stackLayout3, grid3, grid and cell. This chain is the nesting these
				// elements receive in the Children.Add calls that follow.
				label14.TextColor = (Color)ProvideResource("DarkPurple", namescope, Label.TextColorProperty, label14, stackLayout5, border5, stackLayout3, grid3, grid, cell);
				label14.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				stackLayout5.Children.Add(label14);
				var label16 = new Label();
				SetElementBinding(label16, Label.TextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Id = "This.Price"
				}, namescope, stackLayout5, border5, stackLayout3, grid3, grid, cell);
				label16.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				label16.SetValue(Label.FontSizeProperty, Scaled(13d));
				label16.TextColor = (Color)ProvideResource("DarkPurple", namescope, Label.TextColorProperty, label16, stackLayout5, border5, stackLayout3, grid3, grid, cell);
				label16.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				stackLayout5.Children.Add(label16);
				border5.Children.Add(stackLayout5);
				stackLayout3.Children.Add(border5);
				grid3.Children.Add(stackLayout3);
				grid.Children.Add(grid3);

				// The grid is assigned as the cell's view only after the full tree has been
				// assembled.
				cell.View = grid;
				return cell;
			}

			/// <summary>
			/// Adds one resource line in the given row: an icon in column 0 and a dotted line in
			/// column 1. The dotted line's left text binds to the item's Id and its right text to
			/// its Value. The icon uses Path "Id" with the Icon tag. The root grid and cell are
			/// passed only so they appear as ancestors in the lookups.
			/// </summary>
			private void AddResourceRow(Grid resourcesGrid, int row, string itemId, INameScope namescope, Grid grid, ViewCell cell)
			{
				var icon = new WelneRel.Forms.Xaml.Image();
				icon.SetValue(Grid.RowProperty, row);
				SetElementBinding(icon, Image.SourceProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Id",
					Tag = "Icon",
					Id = itemId
				}, namescope, resourcesGrid, grid, cell);
				icon.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				icon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				icon.SetValue(VisualElement.HeightRequestProperty, Scaled(20d));
				icon.SetValue(VisualElement.WidthRequestProperty, Scaled(20d));
				// The 2-unit right margin separates the icon from the dotted line in the next
				// column.
				icon.SetValue(View.MarginProperty, ScaledThickness(new Thickness(0, 0, 2, 0)));
				resourcesGrid.Children.Add(icon);

				var dottedLine = new WelneRel.Forms.Xaml.DottedLine();
				dottedLine.SetValue(Grid.RowProperty, row);
				dottedLine.SetValue(Grid.ColumnProperty, 1);
				SetElementBinding(dottedLine, WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Id",
					Id = itemId
				}, namescope, resourcesGrid, grid, cell);
				SetElementBinding(dottedLine, WelneRel.Forms.Xaml.DottedLine.RightTextProperty, new WelneRel.Forms.Xaml.ElementExtension
				{
					Path = "Value",
					Id = itemId
				}, namescope, resourcesGrid, grid, cell);
				dottedLine.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
				dottedLine.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				resourcesGrid.Children.Add(dottedLine);
			}

			/// <summary>
			/// Puts the target in front of its parents. For example, target label with parents
			/// (grid, cell) gives [label, grid, cell]. The extension turns this array into a
			/// BindingBase, which is then applied to the given property. A new binding is produced
			/// on every call, so no binding object is shared between elements.
			/// </summary>
			private void SetElementBinding(BindableObject target, BindableProperty property, WelneRel.Forms.Xaml.ElementExtension extension, INameScope namescope, params object[] parents)
			{
				var targetAndParents = new object[parents.Length + 1];
				targetAndParents[0] = target;
				Array.Copy(parents, 0, targetAndParents, 1, parents.Length);
				BindingBase binding = ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(namescope, property, targetAndParents));
				target.SetBinding(property, binding);
			}

			/// <summary>
			/// Creates a fresh StaticResourceExtension for the key on each call. The target
			/// property is typed as object so it can be either a BindableProperty or a reflected
			/// PropertyInfo, as with the converter lookup above. A failed lookup surfaces from
			/// ProvideValue.
			/// </summary>
			private object ProvideResource(string key, INameScope namescope, object targetProperty, params object[] targetAndParents)
			{
				StaticResourceExtension staticResourceExtension = new StaticResourceExtension();
				staticResourceExtension.Key = key;
				return ((IMarkupExtension)staticResourceExtension).ProvideValue(CreateServiceProvider(namescope, targetProperty, targetAndParents));
			}

			/// <summary>
			/// The target property is always the button's CommandProperty, so callers pass only the
			/// button followed by its ancestors.
			/// </summary>
			private ICommand ProvideCommand(IMarkupExtension<ICommand> extension, INameScope namescope, params object[] targetAndParents)
			{
				return extension.ProvideValue(CreateServiceProvider(namescope, WelneRel.Forms.Xaml.Button.CommandProperty, targetAndParents));
			}

			/// <summary>
			/// Builds the array passed to SimpleValueTargetProvider: the caller's objects first,
			/// then the entries of parentValues. For example, [label, grid, cell] plus two
			/// parentValues yields five entries, with label in position 0 as the target object. The
			/// name-scope provider is registered under the interface named INameScopeProvider,
			/// found on NameScopeProvider by reflection.
			/// </summary>
			private IServiceProvider CreateServiceProvider(INameScope namescope, object targetProperty, object[] targetAndParents)
			{
				var objectAndParents = new object[targetAndParents.Length + parentValues.Length];
				Array.Copy(targetAndParents, 0, objectAndParents, 0, targetAndParents.Length);
				Array.Copy(parentValues, 0, objectAndParents, targetAndParents.Length, parentValues.Length);
				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, targetProperty));
				serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider
				{
					NameScope = namescope
				});
				return serviceProvider;
			}

			/// <summary>
			/// ProvideValue is called with a null service provider, so the extension receives no
			/// target or name-scope context. ToUpper is set on every localized string.
			/// </summary>
			private static string Localized(string id)
			{
				WelneRel.Forms.Xaml.LocalizeExtension localizeExtension = new WelneRel.Forms.Xaml.LocalizeExtension();
				localizeExtension.ToUpper = true;
				localizeExtension.Id = id;
				return ((IMarkupExtension<string>)localizeExtension).ProvideValue(null);
			}

			/// <summary>
			/// Like the other Scaled helpers, this makes a new extension on each call and calls
			/// ProvideValue with no service provider. The result is the value the extension
			/// computes for the raw number, and callers use it for every size and font size in this
			/// template.
			/// </summary>
			private static double Scaled(double value)
			{
				WelneRel.Forms.Xaml.ScaleExtension scaleExtension = new WelneRel.Forms.Xaml.ScaleExtension();
				scaleExtension.Value = value;
				return ((IMarkupExtension<double>)scaleExtension).ProvideValue(null);
			}

			/// <summary>
			/// All four sides of the Thickness go through the extension together. For example, the
			/// title's (0, 10, 0, -10) keeps its negative bottom as passed.
			/// </summary>
			private static Thickness ScaledThickness(Thickness value)
			{
				WelneRel.Forms.Xaml.ScaleThicknessExtension scaleThicknessExtension = new WelneRel.Forms.Xaml.ScaleThicknessExtension();
				scaleThicknessExtension.Value = value;
				return ((IMarkupExtension<Thickness>)scaleThicknessExtension).ProvideValue(null);
			}

			/// <summary>
			/// Only fixed lengths are passed here (20, 28, 38 and 174). The star rows and columns
			/// are built directly and are not scaled.
			/// </summary>
			private static GridLength ScaledGridLength(GridLength value)
			{
				WelneRel.Forms.Xaml.ScaleGridLengthExtension scaleGridLengthExtension = new WelneRel.Forms.Xaml.ScaleGridLengthExtension();
				scaleGridLengthExtension.Value = value;
				return ((IMarkupExtension<GridLength>)scaleGridLengthExtension).ProvideValue(null);
			}
		}
	}
}
