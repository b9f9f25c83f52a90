/*
 * Builds, in code, the view for one contact row: a ViewCell whose whole area is a button that
 * navigates forward to BizTeamPositionFragment, wrapping a white bordered grid with an image, two
 * bound labels and a localized "Hire" button. LoadDataTemplate creates every element first, gives
 * them a shared name scope, sets plain values, then resolves markup extensions by calling
 * ProvideValue with a provider from CreateServiceProvider. That provider carries the target object
 * and its enclosing elements (innermost first, then parentValues), the target property, the name
 * scope, a type resolver and a line/column position. Sizes pass through the Scale helpers, which
 * call scale extensions without a provider.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views {
	public partial class DealsFragment : MaskedContentView {
		private sealed partial class ContactCellTemplate {
			internal object LoadDataTemplate()
			{
				// Used below as the navigation target type for the row button's command.
				var navigateType = typeof(BizTeamPositionFragment);
				var scope = new Xamarin.Forms.Internals.NameScope();
				var cell = new Xamarin.Forms.ViewCell();
				var cellButton = new Xaml.Button();
				var border = new Xaml.Border();
				var grid = new Grid();
				var imageColumn = new ColumnDefinition();
				var textColumn = new ColumnDefinition();
				var hireColumn = new ColumnDefinition();
				var titleRow = new RowDefinition();
				var statusRow = new RowDefinition();
				var beltImage = new Xaml.Image();
				var titleLabel = new Label();
				var titleBinding = new ElementExtension();
				var statusLabel = new KerningLabel();
				var statusBinding = new ElementExtension();
				var hireButton = new Xaml.Button();
				var actionExtension = new ActionExtension();

				// All elements share one name scope so markup extensions resolving names through
				// INameScopeProvider see the same scope. hireButton is given it too only where
				// listed here.
				foreach (BindableObject bindable in new BindableObject[] { cell, cellButton, border, grid, imageColumn, textColumn, hireColumn, titleRow, statusRow, beltImage, titleLabel, statusLabel, hireButton })
					Xamarin.Forms.Internals.NameScope.SetNameScope(bindable, scope);

				// ScaleThickness parses the left, top, right, bottom string into a Thickness and
				// then scales it, so the 7 bottom margin separates stacked rows.
				cellButton.SetValue(View.MarginProperty, ScaleThickness("15,0,15,7"));
				cellButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);

				// The navigate command is stored on actionExtension.Command before actionExtension
				// provides its own value, so the button's final command is the one actionExtension
				// builds around it, with Id "This.CreateList".
				var navigate = new NavigateExtension { Mode = NavigationMode.Fragment, Type = navigateType, Operation = NavigationOperation.Forward };
				// Here the target property is the Command PropertyInfo of AsyncCommand, not a
				// bindable property, and actionExtension heads the target chain; 99 and 99 reach
				// the extension only through IXmlLineInfoProvider.
				actionExtension.Command = ((IMarkupExtension<ICommand>)navigate).ProvideValue(
					CreateServiceProvider(new object[] { actionExtension, cellButton, cell }, typeof(AsyncCommand).GetProperty("Command"), scope, 99, 99));
				actionExtension.Id = "This.CreateList";
				var command = ((IMarkupExtension<ICommand>)actionExtension).ProvideValue(
					CreateServiceProvider(new object[] { cellButton, cell }, Xaml.Button.CommandProperty, scope, 99, 99));
				cellButton.SetValue(Xaml.Button.CommandProperty, command);
				cellButton.SetValue(Xaml.Button.PlaySoundProperty, SoundFile.BigButton);

				border.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));
				border.SetValue(Xaml.Border.BorderWidthProperty, Scale(3));
				// The resource is found through the given element chain and parentValues; the
				// unboxing cast needs the resource to be a Color, and a null result would throw.
				border.BorderColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "ChatterContactActiveBorder" }).ProvideValue(
					CreateServiceProvider(new object[] { border, cellButton, cell }, Xaml.Border.BorderColorProperty, scope, 100, 86));
				border.SetValue(VisualElement.BackgroundColorProperty, Color.White);

				// Zero spacing makes the scaled column widths the only horizontal layout between
				// image, text and button.
				grid.SetValue(Grid.RowSpacingProperty, 0d);
				grid.SetValue(Grid.ColumnSpacingProperty, 0d);
				// Columns are a scaled 70 for the image, a star column that takes the remaining
				// width for the labels, and a scaled 115 for the hire button; both rows keep their
				// default height.
				imageColumn.SetValue(ColumnDefinition.WidthProperty, ScaleGridLength("70"));
				grid.ColumnDefinitions.Add(imageColumn);
				textColumn.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
				grid.ColumnDefinitions.Add(textColumn);
				hireColumn.SetValue(ColumnDefinition.WidthProperty, ScaleGridLength("115"));
				grid.ColumnDefinitions.Add(hireColumn);
				grid.RowDefinitions.Add(titleRow);
				grid.RowDefinitions.Add(statusRow);

				// The image stays in column 0, spans both rows and aligns End so it sits against
				// the text column.
				beltImage.SetValue(Grid.RowSpanProperty, 2);
				beltImage.SetValue(Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("EmptyEllipse.png"));
				beltImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
				beltImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				beltImage.SetValue(VisualElement.WidthRequestProperty, Scale(55));
				grid.Children.Add(beltImage);

				titleLabel.SetValue(Grid.ColumnProperty, 1);
				titleLabel.SetValue(View.MarginProperty, ScaleThickness("10,0,0,0"));
				// The title text comes from an ElementExtension binding with Id "This.Id"; the
				// service provider lists titleLabel first so the extension sees the label as its
				// target.
				titleBinding.Id = "This.Id";
				var titleText = ((IMarkupExtension<BindingBase>)titleBinding).ProvideValue(
					CreateServiceProvider(new object[] { titleLabel, grid, border, cellButton, cell }, Label.TextProperty, scope, 114, 85));
				titleLabel.SetBinding(Label.TextProperty, titleText);
				titleLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.End);
				titleLabel.TextColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "DealsBizTeamText" }).ProvideValue(
					CreateServiceProvider(new object[] { titleLabel, grid, border, cellButton, cell }, Label.TextColorProperty, scope, 114, 142));
				titleLabel.SetValue(Label.FontSizeProperty, Scale(16));
				titleLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
				grid.Children.Add(titleLabel);

				// Row 1 of column 1 puts the status directly under the title, whose End alignment
				// and this label's Start alignment draw the two texts together.
				statusLabel.SetValue(Grid.ColumnProperty, 1);
				statusLabel.SetValue(Grid.RowProperty, 1);
				statusLabel.SetValue(KerningLabel.KerningProperty, 1d);
				statusLabel.SetValue(View.MarginProperty, ScaleThickness("10,0,0,0"));
				// The status binding reads the Value path with ToUpper set, keyed by
				// "This.Status".
				statusBinding.Path = "Value";
				statusBinding.ToUpper = true;
				statusBinding.Id = "This.Status";
				var statusText = ((IMarkupExtension<BindingBase>)statusBinding).ProvideValue(
					CreateServiceProvider(new object[] { statusLabel, grid, border, cellButton, cell }, Label.TextProperty, scope, 115, 121));
				statusLabel.SetBinding(Label.TextProperty, statusText);
				statusLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
				statusLabel.TextColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "RedText" }).ProvideValue(
					CreateServiceProvider(new object[] { statusLabel, grid, border, cellButton, cell }, Label.TextColorProperty, scope, 115, 211));
				statusLabel.SetValue(Label.FontSizeProperty, Scale(10));
				statusLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Black));
				grid.Children.Add(statusLabel);

				// Column 2 and a two-row span centre the hire button vertically across the whole
				// row.
				hireButton.SetValue(Grid.RowSpanProperty, 2);
				hireButton.SetValue(Xaml.Button.ElementIdProperty, "Deals-Contacts-Hire");
				hireButton.SetValue(Xaml.Button.ArrowTranslateXProperty, Scale(-34));
				hireButton.SetValue(Xaml.Button.ArrowRotateProperty, -90d);
				hireButton.SetValue(Grid.ColumnProperty, 2);
				// LocalizeExtension is called with a null provider, so it resolves "Hire" from its
				// own properties alone.
				var hireText = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Hire" }).ProvideValue(null);
				hireButton.SetValue(Xaml.Button.TextProperty, hireText);
				hireButton.SetValue(Xaml.Button.FontSizeProperty, Scale(16));
				hireButton.SetValue(View.MarginProperty, ScaleThickness("0,0,10,0"));
				hireButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8));
				hireButton.SetValue(VisualElement.WidthRequestProperty, Scale(68));
				hireButton.SetValue(VisualElement.HeightRequestProperty, Scale(38));
				// As with the border colour, the DarkPurple resource must resolve to a Color for
				// the cast to succeed.
				hireButton.BackgroundColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "DarkPurple" }).ProvideValue(
					CreateServiceProvider(new object[] { hireButton, grid, border, cellButton, cell }, VisualElement.BackgroundColorProperty, scope, 118, 154));
				hireButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
				hireButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				grid.Children.Add(hireButton);

				// Nesting runs inside out: grid into border, border into the full-row button,
				// button into the cell, so the hire button is itself inside the row button.
				border.Children.Add(grid);
				cellButton.Children.Add(border);
				cell.View = cellButton;
				return cell;
			}

			/// <summary>
			/// Each call builds a fresh provider; line and column are only reported through
			/// IXmlLineInfoProvider and do not affect the resolved value.
			/// </summary>
			private XamlServiceProvider CreateServiceProvider(object[] targets, object targetProperty, Xamarin.Forms.Internals.NameScope scope, int line, int column)
			{
				// Targets come first and parentValues follow, so five targets plus three parent
				// values give an eight-entry chain whose first entry is the object being set.
				var objectAndParents = new object[targets.Length + parentValues.Length];
				Array.Copy(targets, 0, objectAndParents, 0, targets.Length);
				Array.Copy(parentValues, 0, objectAndParents, targets.Length, parentValues.Length);

				// Prefixes mirror the markup namespaces so IXamlTypeResolver can resolve prefixed
				// type names, such as welnerel: or views:, given to the extensions.
				var namespaces = new XmlNamespaceResolver();
				namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
				namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");

				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, targetProperty));
				// The service key is the INameScopeProvider interface found by name on
				// NameScopeProvider, so extensions asking for that interface receive the shared
				// scope.
				serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = scope });
				// Types are resolved against the prefixes above and this template's assembly.
				serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(ContactCellTemplate).Assembly));
				serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));
				return serviceProvider;
			}

			/// <summary>
			/// Returns the scaled double from ScaleExtension; used for radii, widths, font sizes
			/// and the arrow offset.
			/// </summary>
			private static double Scale(double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
			}

			/// <summary>
			/// For example "10,0,0,0" parses to Thickness(10,0,0,0) and then goes through
			/// ScaleThicknessExtension.
			/// </summary>
			private static Thickness ScaleThickness(string value)
			{
				var extension = new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			/// <summary>
			/// For example "70" parses to an absolute GridLength of 70 before
			/// ScaleGridLengthExtension scales it; the star column is converted directly and not
			/// passed here.
			/// </summary>
			private static GridLength ScaleGridLength(string value)
			{
				var extension = new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}
		}
	}
}
