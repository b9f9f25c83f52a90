/*
 * Builds, in code, the visual tree for one crew donation item, as a parsed XAML template would.
 * LoadDataTemplate first creates every element and markup extension, then configures each one and
 * attaches it to its parent, and last returns the root Border. All elements share one NameScope.
 * Every size passes through a Scale* extension evaluated with a null provider. Resource lookups,
 * bindings and commands instead get a provider from ServiceProvider, built from the element and
 * its ancestors up to the root Border, so that chain has to be passed nearest-first on each call.
 */
using System;
using System.Reflection;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class CrewDonationsView : MaskedContentView
    {
        private sealed partial class DonationItemTemplate
        {
            /// <summary>
            /// Builds the service provider a markup extension needs when it is evaluated in code
            /// rather than parsed from XAML. It supplies the target object chain and property.
            /// Callers pass the target first and then each ancestor up to
            /// the root border, so the order of objectAndParents matters.
            /// </summary>
            Xamarin.Forms.Xaml.Internals.XamlServiceProvider ServiceProvider(Xamarin.Forms.Internals.INameScope scope, object targetProperty, params object[] objectAndParents)
            {
                // The combined array holds the caller's chain first and parentValues after it, so
                // the nearest object sits at index 0. For example, three passed objects and two
                // parentValues give five entries: indexes 0 to 2 hold the caller's objects and 3
                // to 4 hold parentValues.
                var values = new object[objectAndParents.Length + parentValues.Length];
                Array.Copy(objectAndParents, 0, values, 0, objectAndParents.Length);
                Array.Copy(parentValues, 0, values, objectAndParents.Length, parentValues.Length);
                var provider = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                // Only IProvideValueTarget is registered. StaticResourceExtension reads this
                // target to get the property and the parent objects whose resources it searches,
                // so a wrong or short chain changes which resources can be found.
                provider.Add(typeof(Xamarin.Forms.Xaml.IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(values, targetProperty));
                return provider;
            }

            /// <summary>
            /// Each call builds a new tree with its own NameScope and returns the root Border as an
            /// object. Calls share no elements, so each list item gets separate controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // This scope is attached to every element below and passed to every
                // ServiceProvider call, so the whole item uses one name scope.
                var scope = new Xamarin.Forms.Internals.NameScope();

                // All elements and extensions are declared before any is configured. Later
                // ServiceProvider calls can then name ancestors, such as the grid and border,
                // before those ancestors are linked into a tree.
                var _CrewLevelIconBorder = new Border();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_CrewLevelIconBorder, scope);
                var _CrewLevelIconBorderGrid = new Xamarin.Forms.Grid();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_CrewLevelIconBorderGrid, scope);
                var _RowDefinition = new Xamarin.Forms.RowDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_RowDefinition, scope);
                var _RowDefinition1 = new Xamarin.Forms.RowDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_RowDefinition1, scope);
                var _RowDefinition2 = new Xamarin.Forms.RowDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_RowDefinition2, scope);
                var _RowDefinition3 = new Xamarin.Forms.RowDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_RowDefinition3, scope);
                var _RowDefinition4 = new Xamarin.Forms.RowDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_RowDefinition4, scope);
                var _ColumnDefinition = new Xamarin.Forms.ColumnDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_ColumnDefinition, scope);
                var _ColumnDefinition1 = new Xamarin.Forms.ColumnDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_ColumnDefinition1, scope);
                var _ColumnDefinition2 = new Xamarin.Forms.ColumnDefinition();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_ColumnDefinition2, scope);
                var _CrewLevelIcon = new Image();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_CrewLevelIcon, scope);
                // These ElementExtension instances start empty. Each gets its Path, Id, Tag,
                // Converter or Trigger set just before its ProvideValue call, which returns the
                // BindingBase handed to SetBinding.
                var crewLevelIcon = new ElementExtension();
                var playerLevel = new ElementExtension();
                var playerMaxLevel = new ElementExtension();
                var _PlayerLevel = new MultiLabel();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_PlayerLevel, scope);
                var _Label = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Label, scope);
                var crewName = new ElementExtension();
                var _Label1 = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Label1, scope);
                var crewDescription = new ElementExtension();
                var _ProgressBar = new ProgressBar();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_ProgressBar, scope);
                var playerPercentageToNextLevel = new ElementExtension();
                var sysHealthColor = new ElementExtension();
                var playerCumulativeEnd = new ElementExtension();
                var _NextLevelLabel = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_NextLevelLabel, scope);
                var playerCumulativeProtoPercentageToNextLevel = new ElementExtension();
                var _PlayerCumulativeEnd = new MultiLabel();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_PlayerCumulativeEnd, scope);
                var playerCumulativeStart = new ElementExtension();
                var _PlayerCumulativeStart = new MultiLabel();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_PlayerCumulativeStart, scope);
                var _StackLayout = new Xamarin.Forms.StackLayout();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_StackLayout, scope);
                var _Label2 = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Label2, scope);
                // Each button uses a pair of extensions: an ActionExtension that provides an
                // ICommand, and a SetParameterExtension that wraps it and becomes the button's
                // Command.
                var setDonateResources = new ActionExtension();
                var setDonateParameter = new SetParameterExtension();
                var _Button_Exercise = new Button();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Button_Exercise, scope);
                var _StackLayout1 = new Xamarin.Forms.StackLayout();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_StackLayout1, scope);
                var _Image = new Image();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Image, scope);
                var crewResourceAmount = new ElementExtension();
                var _Label3 = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Label3, scope);
                var setDonateResources1 = new ActionExtension();
                var setDonateParameter1 = new SetParameterExtension();
                var _Button_Donate = new Button();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Button_Donate, scope);
                var _StackLayout2 = new Xamarin.Forms.StackLayout();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_StackLayout2, scope);
                var _Image1 = new Image();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Image1, scope);
                var donationAmount = new ElementExtension();
                var _Label4 = new Xamarin.Forms.Label();
                Xamarin.Forms.Internals.NameScope.SetNameScope(_Label4, scope);

                // The root has no parents, so its resource lookups pass a chain that holds only
                // the border.
                _CrewLevelIconBorder.BackgroundColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "WhiteOpacity10"
                }.ProvideValue(ServiceProvider(scope, Xamarin.Forms.VisualElement.BackgroundColorProperty, _CrewLevelIconBorder));
                _CrewLevelIconBorder.BorderColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "WhiteOpacity20"
                }.ProvideValue(ServiceProvider(scope, Border.BorderColorProperty, _CrewLevelIconBorder));
                // ScaleExtension gets a null provider because it is evaluated for a plain number
                // with no target, and its result is cast to double. The same pattern sets every
                // width, radius, spacing and font size in this method.
                _CrewLevelIconBorder.SetValue(Border.BorderWidthProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                _CrewLevelIconBorder.SetValue(Border.BorderRadiusProperty, (double)new ScaleExtension
                {
                    Value = 6
                }.ProvideValue(null));
                // "15,10" is read as a horizontal and a vertical value: 15 left and right, 10 top
                // and bottom. The scale extension then adjusts the parsed Thickness.
                _CrewLevelIconBorder.Padding = (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("15,10")
                }.ProvideValue(null);
                _CrewLevelIconBorder.Margin = (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    // Four values are read as left, top, right, bottom, so this gives a top margin
                    // of 10 only, before scaling.
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("0,10,0,0")
                }.ProvideValue(null);
                _CrewLevelIconBorderGrid.ColumnSpacing = (double)new ScaleExtension
                {
                    Value = 5
                }.ProvideValue(null);
                // Row spacing is a fixed 0 and is not scaled, so the five rows sit flush and their
                // spacing comes only from row heights and child margins.
                _CrewLevelIconBorderGrid.RowSpacing = 0;
                // The grid has five rows, with indexes 0 to 4: 22, Auto, 28, 24 and 50, all but
                // Auto scaled. Child Grid.Row values below refer to these indexes.
                _RowDefinition.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("22")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.RowDefinitions.Add(_RowDefinition);
                // Auto has no pixel size to scale, so it is converted and stored without
                // ScaleGridLengthExtension. SetValue accepts the converter's object result without
                // a cast.
                _RowDefinition1.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                _CrewLevelIconBorderGrid.RowDefinitions.Add(_RowDefinition1);
                _RowDefinition2.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("28")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.RowDefinitions.Add(_RowDefinition2);
                _RowDefinition3.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("24")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.RowDefinitions.Add(_RowDefinition3);
                _RowDefinition4.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("50")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.RowDefinitions.Add(_RowDefinition4);
                // There are three columns: 60 for the icon and two of 125 for content, all scaled.
                // Content that spans both wide columns uses Column 1 with ColumnSpan 2.
                _ColumnDefinition.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("60")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.ColumnDefinitions.Add(_ColumnDefinition);
                _ColumnDefinition1.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("125")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.ColumnDefinitions.Add(_ColumnDefinition1);
                _ColumnDefinition2.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, (Xamarin.Forms.GridLength)new ScaleGridLengthExtension
                {
                    Value = (Xamarin.Forms.GridLength)new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("125")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.ColumnDefinitions.Add(_ColumnDefinition2);
                // No column is set, so the icon takes column 0 and spans all five rows, keeping
                // that column to itself.
                _CrewLevelIcon.SetValue(Xamarin.Forms.Grid.RowSpanProperty, 5);
                crewLevelIcon.Tag = "Icon";
                // The icon, name and description bindings all use Id "This.Id" and differ only in
                // Tag and ToUpper, so each reads a different value derived from the same id.
                crewLevelIcon.Id = "This.Id";
                // The chain is icon, grid, border: the target first, then each ancestor outward.
                // Every later call follows the same order.
                _CrewLevelIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, (Xamarin.Forms.BindingBase)crewLevelIcon.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Image.SourceProperty, _CrewLevelIcon, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _CrewLevelIcon.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
                _CrewLevelIcon.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
                _CrewLevelIconBorderGrid.Children.Add(_CrewLevelIcon);
                // The level label shares column 0 and the five-row span with the icon. The margin
                // below, -5 left and 60 top before scaling, pushes its text under the icon instead
                // of over it.
                _PlayerLevel.SetValue(Xamarin.Forms.Grid.RowSpanProperty, 5);
                playerLevel.Path = "Value";
                playerLevel.Id = "This.Level";
                // The MultiLabel gets three parts: the bound level in Value1, a literal "/" in
                // Value2, and the bound max level in Value3.
                _PlayerLevel.SetBinding(MultiLabel.Value1Property, (Xamarin.Forms.BindingBase)playerLevel.ProvideValue(ServiceProvider(scope, MultiLabel.Value1Property, _PlayerLevel, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _PlayerLevel.SetValue(MultiLabel.Value2Property, "/");
                playerMaxLevel.Path = "Value";
                playerMaxLevel.Id = "This.MaxLevel";
                _PlayerLevel.SetBinding(MultiLabel.Value3Property, (Xamarin.Forms.BindingBase)playerMaxLevel.ProvideValue(ServiceProvider(scope, MultiLabel.Value3Property, _PlayerLevel, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _PlayerLevel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _PlayerLevel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
                _PlayerLevel.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 13
                }.ProvideValue(null));
                _PlayerLevel.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("-5,60,0,0")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.Children.Add(_PlayerLevel);
                // No row is set, so the name sits in row 0, the scaled 22-high row, spread across
                // both wide columns.
                _Label.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _Label.SetValue(Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                crewName.ToUpper = true;
                crewName.Id = "This.Id";
                _Label.SetBinding(Xamarin.Forms.Label.TextProperty, (Xamarin.Forms.BindingBase)crewName.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextProperty, _Label, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _Label.SetValue(Fonts.FontTypeProperty, FontType.Bold);
                _Label.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 11
                }.ProvideValue(null));
                _Label.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("0,5,0,0")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.Children.Add(_Label);
                // The description goes in row 1, the Auto row, so that row grows or shrinks with
                // the text. The 10 bottom margin keeps it off the progress bar row.
                _Label1.SetValue(Xamarin.Forms.Grid.RowProperty, 1);
                _Label1.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _Label1.SetValue(Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                crewDescription.Tag = "Description";
                crewDescription.Id = "This.Id";
                _Label1.SetBinding(Xamarin.Forms.Label.TextProperty, (Xamarin.Forms.BindingBase)crewDescription.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextProperty, _Label1, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _Label1.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 14
                }.ProvideValue(null));
                _Label1.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("0,0,0,10")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.Children.Add(_Label1);
                // The progress bar fills row 2 across both wide columns. Its scaled height of 20
                // is less than the row's 28, and it is centered vertically below.
                _ProgressBar.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _ProgressBar.SetValue(Xamarin.Forms.Grid.RowProperty, 2);
                _ProgressBar.SetValue(Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                _ProgressBar.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, (double)new ScaleExtension
                {
                    Value = 20
                }.ProvideValue(null));
                // Minimum 0 and maximum 100 make the bound value a percentage of the bar. For
                // example, a converted value of 45 fills 45 of 100 units.
                _ProgressBar.SetValue(ProgressBar.MinimumProperty, 0d);
                _ProgressBar.SetValue(ProgressBar.MaximumProperty, 100d);
                playerPercentageToNextLevel.Path = "Value";
                // The converter lookup uses the binding extension itself as the target object,
                // with Converter taken by reflection from BindingExtension as the target property.
                // The progress bar and its ancestors follow in the chain, as for a nested markup
                // extension in XAML.
                var number = new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "number"
                }.ProvideValue(ServiceProvider(scope, typeof(BindingExtension).GetRuntimeProperty("Converter"), playerPercentageToNextLevel, _ProgressBar, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                // Path, Converter and Id are all set before ProvideValue below builds the binding.
                // Every binding in this method sets its extension's properties before that call.
                playerPercentageToNextLevel.Converter = (Xamarin.Forms.IValueConverter)number;
                playerPercentageToNextLevel.Id = "This.PercentageToNextLevel";
                _ProgressBar.SetBinding(ProgressBar.ValueProperty, (Xamarin.Forms.BindingBase)playerPercentageToNextLevel.ProvideValue(ServiceProvider(scope, ProgressBar.ValueProperty, _ProgressBar, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _ProgressBar.SetValue(ProgressBar.CornerRadiusProperty, (double)new ScaleExtension
                {
                    Value = 10
                }.ProvideValue(null));
                _ProgressBar.BackgroundColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "Opacity20"
                }.ProvideValue(ServiceProvider(scope, Xamarin.Forms.VisualElement.BackgroundColorProperty, _ProgressBar, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                // This binding's Id is not under "This", unlike the others. The bar color
                // therefore follows a value outside the item, chosen by Tag "HealthRatingColor".
                sysHealthColor.Path = "Value";
                sysHealthColor.Tag = "HealthRatingColor";
                sysHealthColor.Id = "Player.System.Health.MentalHealthStatus";
                _ProgressBar.SetBinding(ProgressBar.BarColorProperty, (Xamarin.Forms.BindingBase)sysHealthColor.ProvideValue(ServiceProvider(scope, ProgressBar.BarColorProperty, _ProgressBar, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _ProgressBar.BarBorderColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "WhiteOpacity20"
                }.ProvideValue(ServiceProvider(scope, ProgressBar.BarBorderColorProperty, _ProgressBar, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _ProgressBar.SetValue(ProgressBar.BorderWidthProperty, (double)new ScaleExtension
                {
                    Value = 2
                }.ProvideValue(null));
                _ProgressBar.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
                _CrewLevelIconBorderGrid.Children.Add(_ProgressBar);
                // This label sits in the same cell as the progress bar: row 2, column 1, span 2.
                // It is added after the bar, so it is drawn over it. Centered text and a -3 top
                // margin place the percentage on the bar.
                _NextLevelLabel.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _NextLevelLabel.SetValue(Xamarin.Forms.Grid.RowProperty, 2);
                _NextLevelLabel.SetValue(Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                // It binds the same Id as the progress bar value but uses the "percentConverter"
                // resource, so the bar and the label can show one value in two forms.
                playerCumulativeProtoPercentageToNextLevel.Path = "Value";
                var percentConverter = new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "percentConverter"
                }.ProvideValue(ServiceProvider(scope, typeof(BindingExtension).GetRuntimeProperty("Converter"), playerCumulativeProtoPercentageToNextLevel, _NextLevelLabel, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                playerCumulativeProtoPercentageToNextLevel.Converter = (Xamarin.Forms.IValueConverter)percentConverter;
                playerCumulativeProtoPercentageToNextLevel.Id = "This.PercentageToNextLevel";
                _NextLevelLabel.SetBinding(Xamarin.Forms.Label.TextProperty, (Xamarin.Forms.BindingBase)playerCumulativeProtoPercentageToNextLevel.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextProperty, _NextLevelLabel, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _NextLevelLabel.TextColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "DarkPurple"
                }.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextColorProperty, _NextLevelLabel, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _NextLevelLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _NextLevelLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _NextLevelLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
                _NextLevelLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 14
                }.ProvideValue(null));
                _NextLevelLabel.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("0,-3,0,0")
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.Children.Add(_NextLevelLabel);
                // Row 3 is split: the current entry goes in column 1 and the next entry in column
                // 2, which is right-aligned below.
                _PlayerCumulativeEnd.SetValue(Xamarin.Forms.Grid.RowProperty, 3);
                _PlayerCumulativeEnd.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                // LocalizeExtension with a null provider returns a fixed value here, not a
                // binding, so it is applied with SetValue and becomes the label's first part.
                var currentLevel = new LocalizeExtension
                {
                    ToUpper = true,
                    Id = "CurrentLevel"
                }.ProvideValue(null);
                _PlayerCumulativeEnd.SetValue(MultiLabel.Value1Property, currentLevel);
                _PlayerCumulativeEnd.SetValue(MultiLabel.Value2Property, ": ");
                playerCumulativeEnd.Path = "Value";
                // Both benefit labels use the same Trigger path, "This.Level.Value", while binding
                // different Ids, "This.Benefit" and "This.NextBenefit".
                playerCumulativeEnd.Trigger = "This.Level.Value";
                playerCumulativeEnd.Id = "This.Benefit";
                _PlayerCumulativeEnd.SetBinding(MultiLabel.Value3Property, (Xamarin.Forms.BindingBase)playerCumulativeEnd.ProvideValue(ServiceProvider(scope, MultiLabel.Value3Property, _PlayerCumulativeEnd, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _PlayerCumulativeEnd.SetValue(Fonts.FontTypeProperty, FontType.Bold);
                _PlayerCumulativeEnd.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 12
                }.ProvideValue(null));
                _CrewLevelIconBorderGrid.Children.Add(_PlayerCumulativeEnd);
                _PlayerCumulativeStart.SetValue(Xamarin.Forms.Grid.RowProperty, 3);
                _PlayerCumulativeStart.SetValue(Xamarin.Forms.Grid.ColumnProperty, 2);
                // The same Value1, ": ", Value3 layout as the current-level label, with the
                // "NextLevel" localized prefix.
                var nextLevel = new LocalizeExtension
                {
                    ToUpper = true,
                    Id = "NextLevel"
                }.ProvideValue(null);
                _PlayerCumulativeStart.SetValue(MultiLabel.Value1Property, nextLevel);
                _PlayerCumulativeStart.SetValue(MultiLabel.Value2Property, ": ");
                playerCumulativeStart.Path = "Value";
                playerCumulativeStart.Trigger = "This.Level.Value";
                playerCumulativeStart.Id = "This.NextBenefit";
                _PlayerCumulativeStart.SetBinding(MultiLabel.Value3Property, (Xamarin.Forms.BindingBase)playerCumulativeStart.ProvideValue(ServiceProvider(scope, MultiLabel.Value3Property, _PlayerCumulativeStart, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _PlayerCumulativeStart.SetValue(Fonts.FontTypeProperty, FontType.Bold);
                _PlayerCumulativeStart.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 12
                }.ProvideValue(null));
                _PlayerCumulativeStart.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, Xamarin.Forms.TextAlignment.End);
                _CrewLevelIconBorderGrid.Children.Add(_PlayerCumulativeStart);
                // Row 4, the scaled 50-high row, holds a horizontal stack across both wide
                // columns, right-aligned. Its children are added in order: a label, the exercise
                // button, then the donate button.
                _StackLayout.SetValue(Xamarin.Forms.Grid.RowProperty, 4);
                _StackLayout.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                _StackLayout.SetValue(Xamarin.Forms.Grid.ColumnSpanProperty, 2);
                _StackLayout.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
                _StackLayout.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                _StackLayout.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.End);
                // The heading text is a fixed localized value set with SetValue, so no binding is
                // created for it.
                var donate = new LocalizeExtension
                {
                    ToUpper = true,
                    Id = "Donate"
                }.ProvideValue(null);
                _Label2.SetValue(Xamarin.Forms.Label.TextProperty, donate);
                _Label2.SetValue(Fonts.FontTypeProperty, FontType.Bold);
                _Label2.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 10
                }.ProvideValue(null));
                _Label2.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _StackLayout.Children.Add(_Label2);
                // The parameter extension takes "This.Id" as Element and "_BenefitId" as Name.
                // Both buttons use these two values and differ only in the action Id.
                setDonateParameter.Element = "This.Id";
                setDonateResources.Id = "CrewSetup.DonateResources";
                // The action's provider targets the parameter extension through
                // AsyncCommand.Command, reached by reflection. The chain runs from the parameter
                // extension through the button, the stack, the grid and the border.
                setDonateParameter.Command = (System.Windows.Input.ICommand)setDonateResources.ProvideValue(ServiceProvider(scope, typeof(AsyncCommand).GetRuntimeProperty("Command"), setDonateParameter, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                setDonateParameter.Name = "_BenefitId";
                // The SetParameterExtension result, not the raw action command, becomes the
                // button's Command, so the button runs the wrapped command.
                _Button_Exercise.SetValue(Button.CommandProperty, setDonateParameter.ProvideValue(ServiceProvider(scope, Button.CommandProperty, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                // The gradient colors are Border properties set on the button, looked up through
                // the button's ancestor chain like the other resources.
                _Button_Exercise.StartColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "ExerciseUpgradeButtonEnd"
                }.ProvideValue(ServiceProvider(scope, Border.StartColorProperty, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Exercise.EndColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "ExerciseUpgradeButtonStart"
                }.ProvideValue(ServiceProvider(scope, Border.EndColorProperty, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Exercise.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, (double)new ScaleExtension
                {
                    Value = 40
                }.ProvideValue(null));
                _Button_Exercise.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
                _Button_Exercise.SetValue(Border.BorderRadiusProperty, (double)new ScaleExtension
                {
                    Value = 6
                }.ProvideValue(null));
                _Button_Exercise.BorderColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "WhiteOpacity20"
                }.ProvideValue(ServiceProvider(scope, Border.BorderColorProperty, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Exercise.SetValue(Border.BorderWidthProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                // Padding is set through Layout.PaddingProperty and content is added through
                // Children, so this button holds its own content. "10,0" gives 10 left and right
                // and 0 top and bottom before scaling.
                _Button_Exercise.SetValue(Xamarin.Forms.Layout.PaddingProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("10,0")
                }.ProvideValue(null));
                _Button_Exercise.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("5,0,0,0")
                }.ProvideValue(null));
                // The button's content is a horizontal stack with an icon and an amount label,
                // spaced 3 before scaling.
                _StackLayout1.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
                _StackLayout1.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                // The image source is built from the fixed string "CrewPoints" by
                // ImageSourceConverter at build time, with no binding.
                _Image.SetValue(Xamarin.Forms.Image.SourceProperty, (Xamarin.Forms.ImageSource)new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("CrewPoints"));
                _StackLayout1.Children.Add(_Image);
                crewResourceAmount.Path = "Value";
                crewResourceAmount.Id = "This.CrewResourceAmount";
                // The label is nested deeply, so its chain has six entries: label, inner stack,
                // button, row stack, grid, border. A missing level would change which parents
                // StaticResource lookups can search.
                _Label3.SetBinding(Xamarin.Forms.Label.TextProperty, (Xamarin.Forms.BindingBase)crewResourceAmount.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextProperty, _Label3, _StackLayout1, _Button_Exercise, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _Label3.SetValue(Fonts.FontTypeProperty, FontType.Italic);
                _Label3.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 16
                }.ProvideValue(null));
                _Label3.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _StackLayout1.Children.Add(_Label3);
                // Attachment runs from the inside out: the label and image go into the inner
                // stack, the inner stack into the button, and the button into the row stack.
                _Button_Exercise.Children.Add(_StackLayout1);
                _StackLayout.Children.Add(_Button_Exercise);
                // The donate button follows the same pattern as the exercise button, with new
                // extension instances and action Id "CrewSetup.Donate". Both extension pairs must
                // be separate objects, since each keeps its own Command and parameters.
                setDonateParameter1.Element = "This.Id";
                setDonateResources1.Id = "CrewSetup.Donate";
                setDonateParameter1.Command = (System.Windows.Input.ICommand)setDonateResources1.ProvideValue(ServiceProvider(scope, typeof(AsyncCommand).GetRuntimeProperty("Command"), setDonateParameter1, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                setDonateParameter1.Name = "_BenefitId";
                _Button_Donate.SetValue(Button.CommandProperty, setDonateParameter1.ProvideValue(ServiceProvider(scope, Button.CommandProperty, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                // Donate button colors come from their own resource keys. The border color, width,
                // radius, height, padding and margin match the exercise button.
                _Button_Donate.StartColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "CrewDonateButtonStart"
                }.ProvideValue(ServiceProvider(scope, Border.StartColorProperty, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Donate.EndColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "CrewDonateButtonEnd"
                }.ProvideValue(ServiceProvider(scope, Border.EndColorProperty, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Donate.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, (double)new ScaleExtension
                {
                    Value = 40
                }.ProvideValue(null));
                _Button_Donate.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
                _Button_Donate.SetValue(Border.BorderRadiusProperty, (double)new ScaleExtension
                {
                    Value = 6
                }.ProvideValue(null));
                _Button_Donate.BorderColor = (Xamarin.Forms.Color)new Xamarin.Forms.Xaml.StaticResourceExtension
                {
                    Key = "WhiteOpacity20"
                }.ProvideValue(ServiceProvider(scope, Border.BorderColorProperty, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder));
                _Button_Donate.SetValue(Border.BorderWidthProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                _Button_Donate.SetValue(Xamarin.Forms.Layout.PaddingProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("10,0")
                }.ProvideValue(null));
                _Button_Donate.SetValue(Xamarin.Forms.View.MarginProperty, (Xamarin.Forms.Thickness)new ScaleThicknessExtension
                {
                    Value = (Xamarin.Forms.Thickness)new Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("5,0,0,0")
                }.ProvideValue(null));
                // The donate button's content mirrors the exercise button's: a horizontal stack
                // with an icon and a bound amount.
                _StackLayout2.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
                _StackLayout2.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, (double)new ScaleExtension
                {
                    Value = 3
                }.ProvideValue(null));
                // A fixed image string, "PlayerMoney", is converted once with no binding, as for
                // the exercise icon.
                _Image1.SetValue(Xamarin.Forms.Image.SourceProperty, (Xamarin.Forms.ImageSource)new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("PlayerMoney"));
                _StackLayout2.Children.Add(_Image1);
                donationAmount.Path = "Value";
                donationAmount.Id = "This.DonationAmount";
                // The chain is six deep, matching the exercise amount label but going through the
                // donate button's inner stack and button.
                _Label4.SetBinding(Xamarin.Forms.Label.TextProperty, (Xamarin.Forms.BindingBase)donationAmount.ProvideValue(ServiceProvider(scope, Xamarin.Forms.Label.TextProperty, _Label4, _StackLayout2, _Button_Donate, _StackLayout, _CrewLevelIconBorderGrid, _CrewLevelIconBorder)));
                _Label4.SetValue(Fonts.FontTypeProperty, FontType.Italic);
                _Label4.SetValue(Xamarin.Forms.Label.FontSizeProperty, (double)new ScaleExtension
                {
                    Value = 16
                }.ProvideValue(null));
                _Label4.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, Xamarin.Forms.TextAlignment.Center);
                _StackLayout2.Children.Add(_Label4);
                _Button_Donate.Children.Add(_StackLayout2);
                // The donate button is added after the exercise button, so it shows to the right
                // of it in the row stack.
                _StackLayout.Children.Add(_Button_Donate);
                // The row stack joins the grid only after both buttons are inside it. The grid
                // then joins the border last, which completes the tree.
                _CrewLevelIconBorderGrid.Children.Add(_StackLayout);
                _CrewLevelIconBorder.Children.Add(_CrewLevelIconBorderGrid);

                // The root Border is returned as the template content. Everything in it was built
                // and bound during this call.
                return _CrewLevelIconBorder;
            }
        }
    }
}
