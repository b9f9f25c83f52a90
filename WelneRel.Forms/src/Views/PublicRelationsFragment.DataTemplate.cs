/*
 * Builds the visual tree for one sponsorship-offer card and returns its root grid. The grid is
 * laid out as four rows and three columns: an icon, a title, three detail lines, a thin divider,
 * an expiry line and an accept button. All objects are created first, and then every element
 * shares the grid's name scope. After that the properties are applied in tree order, and each
 * child is added to its container once it is configured. Scaled and localized values are produced
 * by extensions that receive no service provider. Bindings, static resources and the command get a
 * fresh service provider, whose target chain runs from the element out to the grid and then
 * continues through parentValues.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using WelneRel.Forms.Xaml;
using System.Reflection;
using System.Resources;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : MaskedContentView
	{
		private sealed partial class SponsorshipAvailableTemplate
		{
			/// <summary>
			/// Returns a new resolver on each call that maps the default prefix and the "x",
			/// "views" and "welnerel" prefixes to their namespaces. Each XamlTypeResolver below
			/// gets its own instance, so prefixed type names can be resolved against this assembly;
			/// no resolver state is shared between providers.
			/// </summary>
			private static Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver CreateNamespaceResolver()
			{
				var resolver = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
				// The empty prefix is the default namespace, so unprefixed type names resolve to
				// the Forms types.
				resolver.Add("", "http://xamarin.com/schemas/2014/forms");
				resolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				resolver.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				resolver.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				return resolver;
			}

			/// <summary>
			/// Creates the card each time it is called and returns the root Grid typed as object.
			/// Every call builds a separate tree, name scope and set of bindings, so cards never
			/// share elements. The returned grid has no binding context set here; the bindings
			/// resolve their sources later, through the extensions and the element chain they were
			/// given.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// Every element, definition and extension is constructed before any property is
				// set. This lets the name-scope step below run on the complete set of objects
				// before any provider captures the grid's scope.
				var __extension0 = new ScaleThicknessExtension();
				var __extension1 = new ScaleGridLengthExtension();
				RowDefinition row0def0 = new RowDefinition();
				RowDefinition row0def1 = new RowDefinition();
				var __extension2 = new ScaleGridLengthExtension();
				RowDefinition row0def2 = new RowDefinition();
				var __extension3 = new ScaleGridLengthExtension();
				RowDefinition row0def3 = new RowDefinition();
				var __extension4 = new ScaleGridLengthExtension();
				var __extension5 = new ScaleGridLengthExtension();
				ColumnDefinition column0def0 = new ColumnDefinition();
				ColumnDefinition column0def1 = new ColumnDefinition();
				ColumnDefinition column0def2 = new ColumnDefinition();
				WelneRel.Forms.Xaml.Image image0 = new WelneRel.Forms.Xaml.Image();
				var __extension7 = new ElementExtension();
				var __extension8 = new ScaleExtension();
				var __extension9 = new StaticResourceExtension();
				var __extension10 = new ScaleThicknessExtension();
				Label label0 = new Label();
				var __extension11 = new ElementExtension();
				var __extension12 = new ScaleExtension();
				var __extension13 = new ScaleThicknessExtension();
				var __extension14 = new StaticResourceExtension();
				var __extension15 = new ScaleExtension();
				var __extension16 = new LocalizeExtension();
				var __extension17 = new ElementExtension();
				MultiLabel multiLabel0 = new MultiLabel();
				var __extension18 = new StaticResourceExtension();
				var __extension19 = new ScaleExtension();
				var __extension20 = new LocalizeExtension();
				var __extension21 = new ElementExtension();
				MultiLabel multiLabel1 = new MultiLabel();
				var __extension22 = new StaticResourceExtension();
				var __extension23 = new ScaleExtension();
				var __extension24 = new LocalizeExtension();
				var __extension25 = new ElementExtension();
				MultiLabel multiLabel2 = new MultiLabel();
				StackLayout stackLayout = new StackLayout();
				var __extension26 = new ScaleExtension();
				var __extension27 = new StaticResourceExtension();
				BoxView boxView0 = new BoxView();
				var __extension28 = new StaticResourceExtension();
				var __extension29 = new LocalizeExtension();
				var __extension30 = new ElementExtension();
				var __extension31 = new StaticResourceExtension();
				var __extension32 = new ScaleExtension();
				Label label1 = new Label();
				var __extension33 = new ActionExtension();
				var __extension34 = new ScaleExtension();
				var __extension35 = new StaticResourceExtension();
				var __extension36 = new LocalizeExtension();
				var __extension37 = new ScaleExtension();
				var __extension38 = new ScaleExtension();
				var __extension39 = new ScaleExtension();
				WelneRel.Forms.Xaml.Button button0 = new WelneRel.Forms.Xaml.Button();
				// The grid is the root object and is the last element created, because every child
				// and definition must exist before the shared scope is handed out.
				Grid grid0 = new Grid();
				// Every row, column and child, and through its provider each element-bound extension,
				// shares the grid's single name scope, so element-name lookups inside the card resolve
				// within this card instance and not against sibling cards built from the same template.
				NameScope.SetNameScope(grid0, new NameScope()); NameScope.SetNameScope(row0def0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(row0def1, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(row0def2, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(row0def3, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(column0def0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(column0def1, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(column0def2, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(image0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(label0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(stackLayout, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(multiLabel0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(multiLabel1, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(multiLabel2, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(boxView0, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(label1, NameScope.GetNameScope(grid0)); NameScope.SetNameScope(button0, NameScope.GetNameScope(grid0));
				// With zero spacing the rows and columns touch exactly, so the one-unit divider
				// row sits flush between the detail block and the bottom row.
				grid0.SetValue(Grid.ColumnSpacingProperty, 0d); grid0.SetValue(Grid.RowSpacingProperty, 0d);
				// The padding string is parsed as left, top, right, bottom: 25 left, 15 top, 25
				// right and 0 bottom. The scaling extension receives a null provider, so it can
				// only work from the Value it was given.
				__extension0.Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("25,15,25,0");
				Thickness thickness0 = ((IMarkupExtension<Thickness>)__extension0).ProvideValue(null);
				grid0.SetValue(Xamarin.Forms.Layout.PaddingProperty, thickness0);
				// Row 0 holds the title line; its height of 20 goes through the scaling extension
				// before it is stored.
				__extension1.Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20");
				GridLength gridLength0 = ((IMarkupExtension<GridLength>)__extension1).ProvideValue(null);
				row0def0.SetValue(RowDefinition.HeightProperty, gridLength0);
				grid0.RowDefinitions.Add(row0def0);
				// Row 1 is star-sized, so it takes all the height left over after rows 0, 2 and 3;
				// the detail stack and the lower part of the icon live here.
				row0def1.SetValue(RowDefinition.HeightProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
				grid0.RowDefinitions.Add(row0def1);
				// Row 2 is one scaled unit high and holds only the divider box.
				__extension2.Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1");
				GridLength gridLength1 = ((IMarkupExtension<GridLength>)__extension2).ProvideValue(null);
				row0def2.SetValue(RowDefinition.HeightProperty, gridLength1);
				grid0.RowDefinitions.Add(row0def2);
				// Row 3 is 50 scaled units high and holds the expiry label and the accept button.
				// Definitions are added in order, so their index in the collection is their row
				// number.
				__extension3.Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("50");
				GridLength gridLength2 = ((IMarkupExtension<GridLength>)__extension3).ProvideValue(null);
				row0def3.SetValue(RowDefinition.HeightProperty, gridLength2);
				grid0.RowDefinitions.Add(row0def3);
				// Column 0 is 55 scaled units wide and holds the icon.
				__extension4.Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("55");
				GridLength gridLength3 = ((IMarkupExtension<GridLength>)__extension4).ProvideValue(null);
				column0def0.SetValue(ColumnDefinition.WidthProperty, gridLength3);
				grid0.ColumnDefinitions.Add(column0def0);
				// Column 1 is star-sized and takes the remaining width. For example, with an
				// unscaled width of 300 minus 50 of padding, column 1 gets 250 − 55 − 85 = 110
				// before any scaling.
				column0def1.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
				grid0.ColumnDefinitions.Add(column0def1);
				// Column 2 is 85 scaled units wide and is sized to fit the accept button.
				__extension5.Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("85");
				GridLength gridLength4 = ((IMarkupExtension<GridLength>)__extension5).ProvideValue(null);
				column0def2.SetValue(ColumnDefinition.WidthProperty, gridLength4);
				grid0.ColumnDefinitions.Add(column0def2);
				// The image sets no row or column, so it starts at row 0, column 0. A span of 2
				// lets it cover the title row and the star row beside both the title and the
				// details.
				image0.SetValue(Grid.RowSpanProperty, 2);
				// The binding comes from the element extension configured with the "Value" path,
				// the "Icon" tag and the "This.SponsorshipId" id; what those select is decided
				// inside that extension.
				__extension7.Path = "Value";
				__extension7.Tag = "Icon";
				__extension7.Id = "This.SponsorshipId";
				// Each provider is built just before the one extension that uses it and is never
				// reused. The sequence of four registrations is the same in every provider below;
				// only the target chain, the target property and the position values change.
				var __rootProvider8 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				// The target chain lists the element being set first, then its containers up to
				// the grid, then the entries of parentValues. The property given is the one the
				// produced value will be applied to, here the image source.
				__rootProvider8.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ image0, grid0}.Concat(parentValues).ToArray(), Xamarin.Forms.Image.SourceProperty));
				// The name-scope provider is registered under the INameScopeProvider interface,
				// which is looked up by name through reflection. It hands over the grid's scope,
				// so any name lookup during ProvideValue stays inside this card.
				__rootProvider8.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				// The type resolver pairs a fresh prefix map with the assembly that contains
				// PublicRelationsFragment, so prefixed type names are searched in that assembly.
				__rootProvider8.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				// The line-info provider only supplies position data to the extension. It does not
				// affect the value that is produced.
				__rootProvider8.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(61, 49)));
				// The element extension is used through IMarkupExtension<BindingBase>, so it
				// returns a binding object rather than a value. The binding is then attached with
				// SetBinding, not SetValue.
				var __binding6 = ((IMarkupExtension<BindingBase>)__extension7).ProvideValue(__rootProvider8);
				image0.SetBinding(Xamarin.Forms.Image.SourceProperty, __binding6);
				image0.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
				image0.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
				grid0.Children.Add(image0);
				// The label sets only a column, so it falls in row 0, column 1, to the right of
				// the icon.
				label0.SetValue(Grid.ColumnProperty, 1);
				// ToUpper is set on this extension, unlike the image binding, and the id is the
				// same "This.SponsorshipId".
				__extension11.Path = "Value";
				__extension11.ToUpper = true;
				__extension11.Id = "This.SponsorshipId";
				var __rootProvider10 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider10.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ label0, grid0}.Concat(parentValues).ToArray(), Label.TextProperty));
				__rootProvider10.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider10.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider10.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(62, 44)));
				var __binding7 = ((IMarkupExtension<BindingBase>)__extension11).ProvideValue(__rootProvider10);
				label0.SetBinding(Label.TextProperty, __binding7);
				// FontType is an attached property from Fonts, set here to Italic. Applying it to
				// the label, and later to the button, relies on Fonts handling those element
				// types.
				label0.SetValue(Fonts.FontTypeProperty, FontType.Italic);
				// The font size 14 is passed through the scaling extension with no provider, like
				// every other scaled number in this method.
				__extension8.Value = 14;
				double scalableDouble0 = ((IMarkupExtension<double>)__extension8).ProvideValue(null);
				label0.SetValue(Label.FontSizeProperty, scalableDouble0);
				// The static resource is looked up by the key "DarkPurple" with the label and its
				// ancestors as context. The result is then cast straight to Color, so a key that
				// resolves to a non-Color value throws InvalidCastException at this point.
				__extension9.Key = "DarkPurple";
				var __rootProvider13 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider13.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ label0, grid0}.Concat(parentValues).ToArray(), Label.TextColorProperty));
				__rootProvider13.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider13.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider13.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(62, 164)));
				var __value12 = ((IMarkupExtension)__extension9).ProvideValue(__rootProvider13);
				label0.TextColor = (Color)__value12;
				// Margin "10,0,0,0" adds 10 units on the left only, which separates the text from
				// the icon column.
				__extension10.Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("10,0,0,0");
				Thickness thickness1 = ((IMarkupExtension<Thickness>)__extension10).ProvideValue(null);
				label0.SetValue(View.MarginProperty, thickness1);
				grid0.Children.Add(label0);
				// Spacing of 3 scaled units is placed between the three stacked detail lines.
				__extension12.Value = 3;
				double scalableDouble1 = ((IMarkupExtension<double>)__extension12).ProvideValue(null);
				stackLayout.SetValue(StackLayout.SpacingProperty, scalableDouble1);
				// Row 1, column 1 with a span of 2 places the details under the title and lets
				// them run across columns 1 and 2 to the right padding edge.
				stackLayout.SetValue(Grid.RowProperty, 1);
				stackLayout.SetValue(Grid.ColumnProperty, 1);
				stackLayout.SetValue(Grid.ColumnSpanProperty, 2);
				// Margin "10,0,0,15" keeps the details aligned with the title's 10-unit left
				// margin and leaves 15 units above the divider.
				__extension13.Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString("10,0,0,15");
				Thickness thickness2 = ((IMarkupExtension<Thickness>)__extension13).ProvideValue(null);
				stackLayout.SetValue(View.MarginProperty, thickness2);
				// Each detail line resolves "DarkGrayText" through its own provider. Its chain has
				// three levels, line then stack then grid, because the line is nested one level
				// deeper than the title.
				__extension14.Key = "DarkGrayText";
				var __rootProvider15 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider15.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel0, stackLayout, grid0}.Concat(parentValues).ToArray(), Label.TextColorProperty));
				__rootProvider15.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider15.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider15.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(64, 39)));
				var __value14 = ((IMarkupExtension)__extension14).ProvideValue(__rootProvider15);
				multiLabel0.TextColor = (Color)__value14;
				__extension15.Value = 11;
				double scalableDouble2 = ((IMarkupExtension<double>)__extension15).ProvideValue(null);
				multiLabel0.SetValue(Label.FontSizeProperty, scalableDouble2);
				// The localize extension is given only the "CheckAmount" id and no provider. The
				// string it returns becomes Value1 of the line.
				__extension16.Id = "CheckAmount";
				string string0 = ((IMarkupExtension<string>)__extension16).ProvideValue(null);
				multiLabel0.SetValue(MultiLabel.Value1Property, string0);
				// Value2 is the literal ": " and Value3 is bound below, so each line holds a
				// localized caption, a separator and a bound value in three separate properties.
				multiLabel0.SetValue(MultiLabel.Value2Property, ": ");
				// The path "Value" is taken from the element with this full dotted id. The two
				// lines below follow the same shape and differ only in the id.
				__extension17.Path = "Value";
				__extension17.Id = "Player.System.PR.Sponsorship.SponsorshipLink.Value.CheckAmount";
				var __rootProvider16 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider16.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel0, stackLayout, grid0}.Concat(parentValues).ToArray(), MultiLabel.Value3Property));
				__rootProvider16.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider16.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider16.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(64, 155)));
				var __binding13 = ((IMarkupExtension<BindingBase>)__extension17).ProvideValue(__rootProvider16);
				multiLabel0.SetBinding(MultiLabel.Value3Property, __binding13);
				// A line is added to the stack only after all of its properties and its binding
				// are in place. The same holds for every child added below.
				stackLayout.Children.Add(multiLabel0);
				__extension18.Key = "DarkGrayText";
				var __rootProvider17 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider17.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel1, stackLayout, grid0}.Concat(parentValues).ToArray(), Label.TextColorProperty));
				__rootProvider17.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider17.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider17.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(65, 39)));
				var __value15 = ((IMarkupExtension)__extension18).ProvideValue(__rootProvider17);
				multiLabel1.TextColor = (Color)__value15;
				__extension19.Value = 11;
				double scalableDouble3 = ((IMarkupExtension<double>)__extension19).ProvideValue(null);
				multiLabel1.SetValue(Label.FontSizeProperty, scalableDouble3);
				// The second line has the same layout as the first. Its caption id is
				// "CheckProcess" and its value id ends in BaseProcessingTime.
				__extension20.Id = "CheckProcess";
				string string1 = ((IMarkupExtension<string>)__extension20).ProvideValue(null);
				multiLabel1.SetValue(MultiLabel.Value1Property, string1);
				multiLabel1.SetValue(MultiLabel.Value2Property, ": ");
				__extension21.Path = "Value";
				__extension21.Id = "Player.System.PR.Sponsorship.SponsorshipLink.Value.BaseProcessingTime";
				var __rootProvider20 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider20.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel1, stackLayout, grid0}.Concat(parentValues).ToArray(), MultiLabel.Value3Property));
				__rootProvider20.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider20.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider20.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(65, 156)));
				var __binding19 = ((IMarkupExtension<BindingBase>)__extension21).ProvideValue(__rootProvider20);
				multiLabel1.SetBinding(MultiLabel.Value3Property, __binding19);
				stackLayout.Children.Add(multiLabel1);
				// The third line repeats the pattern. Its caption comes from "ContractTerm" and
				// its value from the sponsorship's ContractTerm id, which sits one level higher
				// than the two link values above.
				__extension22.Key = "DarkGrayText";
				var __rootProvider21 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider21.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel2, stackLayout, grid0}.Concat(parentValues).ToArray(), Label.TextColorProperty));
				__rootProvider21.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider21.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider21.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(66, 39)));
				var __value21 = ((IMarkupExtension)__extension22).ProvideValue(__rootProvider21);
				multiLabel2.TextColor = (Color)__value21;
				__extension23.Value = 11;
				double scalableDouble4 = ((IMarkupExtension<double>)__extension23).ProvideValue(null);
				multiLabel2.SetValue(Label.FontSizeProperty, scalableDouble4);
				__extension24.Id = "ContractTerm";
				string string2 = ((IMarkupExtension<string>)__extension24).ProvideValue(null);
				multiLabel2.SetValue(MultiLabel.Value1Property, string2);
				multiLabel2.SetValue(MultiLabel.Value2Property, ": ");
				__extension25.Path = "Value";
				__extension25.Id = "Player.System.PR.Sponsorship.ContractTerm";
				var __rootProvider24 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider24.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ multiLabel2, stackLayout, grid0}.Concat(parentValues).ToArray(), MultiLabel.Value3Property));
				__rootProvider24.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider24.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider24.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(66, 156)));
				var __binding24 = ((IMarkupExtension<BindingBase>)__extension25).ProvideValue(__rootProvider24);
				multiLabel2.SetBinding(MultiLabel.Value3Property, __binding24);
				stackLayout.Children.Add(multiLabel2);
				// The stack joins the grid only after all three lines are in it.
				grid0.Children.Add(stackLayout);
				// Row 2 with a span of 3 makes the box cross every column. Because the grid has
				// padding, the divider stops 25 units short of each side.
				boxView0.SetValue(Grid.RowProperty, 2);
				boxView0.SetValue(Grid.ColumnSpanProperty, 3);
				// A height request of one scaled unit matches the row's own one-unit height.
				__extension26.Value = 1;
				double scalableDouble5 = ((IMarkupExtension<double>)__extension26).ProvideValue(null);
				boxView0.SetValue(VisualElement.HeightRequestProperty, scalableDouble5);
				// The divider colour comes from the "Opacity10" resource and is cast to Color in
				// the same way as the text colours.
				__extension27.Key = "Opacity10";
				var __rootProvider27 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider27.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ boxView0, grid0}.Concat(parentValues).ToArray(), VisualElement.BackgroundColorProperty));
				__rootProvider27.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider27.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider27.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(68, 93)));
				var __value26 = ((IMarkupExtension)__extension27).ProvideValue(__rootProvider27);
				boxView0.BackgroundColor = (Color)__value26;
				grid0.Children.Add(boxView0);
				// The expiry label sets no column, so it starts at column 0 and spans columns 0
				// and 1. Its text is aligned to the end of that span, next to the button.
				label1.SetValue(Grid.RowProperty, 3);
				label1.SetValue(Grid.ColumnSpanProperty, 2);
				label1.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
				label1.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				// This extension's Path, Converter, StringFormat and Id are all set before its
				// ProvideValue is called. The binding is built from whatever state the extension
				// holds at that moment, so anything set after the call would not reach the label.
				__extension30.Path = "TimeRemaining";
				// The converter is the static resource with the key "time".
				__extension28.Key = "time";
				var __rootProvider31 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				// When the converter is resolved, the extension itself heads the target chain. The
				// target is the Converter property of WelneRel.Forms.Xaml.BindingExtension, found
				// by reflection, rather than a bindable property of the label.
				__rootProvider31.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ __extension30, label1, grid0}.Concat(parentValues).ToArray(), typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter")));
				__rootProvider31.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider31.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider31.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(69, 122)));
				// The resolved resource is cast to IValueConverter and stored on the extension,
				// which is treated as a WelneRel.Forms.Xaml.BindingExtension. A resource that is
				// not a converter would fail at that cast.
				var __value31 = ((IMarkupExtension)__extension28).ProvideValue(__rootProvider31);
				((WelneRel.Forms.Xaml.BindingExtension)__extension30).Converter = (IValueConverter)__value31;
				// The upper-cased localized "OfferExpires" string becomes the binding's
				// StringFormat, so the converter's result is formatted with it.
				__extension29.ToUpper = true;
				__extension29.Id = "OfferExpires";
				string string3 = ((IMarkupExtension<string>)__extension29).ProvideValue(null);
				((WelneRel.Forms.Xaml.BindingExtension)__extension30).StringFormat = string3;
				// The binding reads TimeRemaining from the element with the id
				// "Player.Queues.PRSponsorshipTimeOutQueue", which is a different source from the
				// sponsorship ids used above.
				__extension30.Id = "Player.Queues.PRSponsorshipTimeOutQueue";
				var __rootProvider32 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				// For the binding itself the label heads the chain and Text is the target, so the
				// converter and the binding each get a provider that matches their own target.
				__rootProvider32.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ label1, grid0}.Concat(parentValues).ToArray(), Label.TextProperty));
				__rootProvider32.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider32.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider32.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(69, 122)));
				var __binding30 = ((IMarkupExtension<BindingBase>)__extension30).ProvideValue(__rootProvider32);
				label1.SetBinding(Label.TextProperty, __binding30);
				// The colour uses "DarkGrayText", the same key as the detail lines, resolved in
				// the label's own context.
				__extension31.Key = "DarkGrayText";
				var __rootProvider33 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider33.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ label1, grid0}.Concat(parentValues).ToArray(), Label.TextColorProperty));
				__rootProvider33.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider33.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider33.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(69, 292)));
				var __value33 = ((IMarkupExtension)__extension31).ProvideValue(__rootProvider33);
				label1.TextColor = (Color)__value33;
				label1.SetValue(Fonts.FontTypeProperty, FontType.Bold);
				// The font size of 8 is the smallest used in this card and is scaled like the
				// others.
				__extension32.Value = 8;
				double scalableDouble6 = ((IMarkupExtension<double>)__extension32).ProvideValue(null);
				label1.SetValue(Label.FontSizeProperty, scalableDouble6);
				grid0.Children.Add(label1);
				// The element id "PR-Accept" is stored on the button through its own bindable
				// property, separate from the ids used by the extensions.
				button0.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "PR-Accept");
				// Row 3, column 2 puts the button in the 85-unit column at the right of the bottom
				// row, beside the expiry label.
				button0.SetValue(Grid.RowProperty, 3);
				button0.SetValue(Grid.ColumnProperty, 2);
				// The action extension is given the "SponsorshipAccept.Value" id and produces the
				// button's command.
				__extension33.Id = "Player.System.PR.Sponsorship.SponsorshipAccept.Value";
				var __rootProvider35 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider35.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ button0, grid0}.Concat(parentValues).ToArray(), WelneRel.Forms.Xaml.Button.CommandProperty));
				__rootProvider35.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider35.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider35.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(70, 84)));
				// The extension is used as IMarkupExtension<ICommand>, so its result is stored as
				// a plain value with SetValue, not attached as a binding.
				var __value34 = ((IMarkupExtension<System.Windows.Input.ICommand>)__extension33).ProvideValue(__rootProvider35);
				button0.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, __value34);
				// A border radius of 6 scaled units rounds the button's corners through the Border
				// attached property.
				__extension34.Value = 6;
				double scalableDouble7 = ((IMarkupExtension<double>)__extension34).ProvideValue(null);
				button0.SetValue(Border.BorderRadiusProperty, scalableDouble7);
				// The button background uses "DarkPurple", the same key as the title text.
				__extension35.Key = "DarkPurple";
				var __rootProvider36 = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				__rootProvider36.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[]{ button0, grid0}.Concat(parentValues).ToArray(), VisualElement.BackgroundColorProperty));
				__rootProvider36.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = NameScope.GetNameScope(grid0) });
				__rootProvider36.Add(typeof(Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(PublicRelationsFragment).GetTypeInfo().Assembly));
				__rootProvider36.Add(typeof(Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(70, 189)));
				var __value35 = ((IMarkupExtension)__extension35).ProvideValue(__rootProvider36);
				button0.BackgroundColor = (Color)__value35;
				// The caption is the "Accept" string in upper case, shown in white with the italic
				// font type.
				__extension36.ToUpper = true;
				__extension36.Id = "Accept";
				string string4 = ((IMarkupExtension<string>)__extension36).ProvideValue(null);
				button0.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, string4);
				button0.SetValue(WelneRel.Forms.Xaml.Button.TextColorProperty, Color.White);
				button0.SetValue(Fonts.FontTypeProperty, FontType.Italic);
				__extension37.Value = 11;
				double scalableDouble8 = ((IMarkupExtension<double>)__extension37).ProvideValue(null);
				button0.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, scalableDouble8);
				// A height request of 35 inside the 50-unit row, with centre alignment, leaves
				// about 7.5 units above and below the button before scaling.
				__extension38.Value = 35;
				double scalableDouble9 = ((IMarkupExtension<double>)__extension38).ProvideValue(null);
				button0.SetValue(VisualElement.HeightRequestProperty, scalableDouble9);
				// A width request of 70 inside the 85-unit column, with End alignment, places the
				// button against the right edge and leaves about 15 units to its left before
				// scaling.
				__extension39.Value = 70;
				double scalableDouble10 = ((IMarkupExtension<double>)__extension39).ProvideValue(null);
				button0.SetValue(VisualElement.WidthRequestProperty, scalableDouble10);
				button0.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
				button0.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				// The button is the last child added, so it is drawn above any overlapping
				// sibling.
				grid0.Children.Add(button0);
				// The grid is returned as object.
				return grid0;
			}
		}
	}
}
