/*
 * Builds this view's element tree in code instead of loading XAML: a treatment button, a panel for
 * when no treatments are left, and a filtered activity list with a row template. The static
 * helpers below evaluate each markup extension by hand. ProvideStaticResource and ProvideBinding
 * pass the extension a provider built by CreateServiceProvider. The scale and localize helpers
 * pass no provider. Resources must be assigned before any static-resource lookup of
 * "greaterThanConverter".
 */
using System;
using System.Reflection;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
    public partial class HealthMealBoostListFragment : MaskedContentView
    {
        /// <summary>
        /// When a XAML file provider supplies this type, the hand-built tree below is skipped and
        /// nothing is built here.
        /// </summary>
        void InitializeComponent()
        {
            var fileProvider = Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider;
            if (fileProvider != null && fileProvider(GetType()) != null)
            {
                return;
            }

            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            PropertyInfo converterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter");

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("greaterThanConverter", new GreaterThanConverter());
            SetValue(Theme.TutorialIdProperty, "Tutorial-Health-Meal");
            SetValue(Theme.StartColorProperty, ProvideStaticResource("HealthStartColor", nameScope, Theme.StartColorProperty, this));
            SetValue(Theme.EndColorProperty, ProvideStaticResource("HealthEndColor", nameScope, Theme.EndColorProperty, this));
            SetValue(Theme.AngleProperty, -55d);
            StyleId = "HealthMeal";

            var layout = new StackLayout();
            object[] layoutAncestors = { layout, this };
            layout.SetValue(StackLayout.SpacingProperty, 0d);

            var treatmentLabel = new Label();
            treatmentLabel.SetValue(Label.TextProperty, LocalizeText("Treatment", true));
            treatmentLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            treatmentLabel.SetValue(Label.FontSizeProperty, ScaleValue(14d));
            treatmentLabel.SetValue(View.MarginProperty, ScaleThicknessValue("25,15,25,0"));
            layout.Children.Add(treatmentLabel);

            var treatmentSeparator = new BoxView();
            treatmentSeparator.SetValue(VisualElement.HeightRequestProperty, ScaleValue(1d));
            treatmentSeparator.BackgroundColor = (Color)ProvideStaticResource("Opacity20", nameScope, VisualElement.BackgroundColorProperty, treatmentSeparator, layoutAncestors);
            treatmentSeparator.SetValue(View.MarginProperty, ScaleThicknessValue("25,2,25,0"));
            layout.Children.Add(treatmentSeparator);

            var treatmentButton = new WelneRel.Forms.Xaml.Button();
            object[] buttonAncestors = { treatmentButton, layout, this };
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Health-Meal-Treatment");
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowRotateProperty, 180d);
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowTranslateYProperty, ScaleValue(100d));

            var hasTreatmentsLeft = new ElementExtension { Path = "Value" };
            hasTreatmentsLeft.Converter = (IValueConverter)ProvideStaticResource("greaterThanConverter", nameScope, converterProperty, hasTreatmentsLeft, buttonAncestors);
            hasTreatmentsLeft.ConverterParameter = "0";
            hasTreatmentsLeft.Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentsLeft";
            treatmentButton.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(hasTreatmentsLeft, nameScope, VisualElement.IsVisibleProperty, treatmentButton, layoutAncestors));

            var treatmentLink = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink" };
            treatmentButton.SetBinding(BindableObject.BindingContextProperty, ProvideBinding(treatmentLink, nameScope, BindableObject.BindingContextProperty, treatmentButton, layoutAncestors));

            treatmentButton.SetValue(View.MarginProperty, ScaleThicknessValue("20,10,20,1"));
            treatmentButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThicknessValue("10,15"));
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, ScaleValue(6d));
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, ScaleValue(3d));
            treatmentButton.BorderColor = (Color)ProvideStaticResource("WhiteOpacity20", nameScope, WelneRel.Forms.Xaml.Border.BorderColorProperty, treatmentButton, layoutAncestors);
            treatmentButton.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            treatmentButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

            var navigateBack = new NavigateExtension { Operation = NavigationOperation.Back };
            var startAction = new ActionExtension();
            startAction.Command = ((IMarkupExtension<ICommand>)navigateBack).ProvideValue(
                CreateServiceProvider(nameScope, typeof(AsyncCommand).GetProperty("Command"), startAction, buttonAncestors));
            startAction.Id = "This.Start";
            ICommand startCommand = ((IMarkupExtension<ICommand>)startAction).ProvideValue(
                CreateServiceProvider(nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, treatmentButton, layoutAncestors));
            treatmentButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, startCommand);

            var treatmentGrid = new Grid();
            object[] gridAncestors = { treatmentGrid, treatmentButton, layout, this };
            treatmentGrid.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            treatmentGrid.SetValue(Grid.RowSpacingProperty, 0d);
            treatmentGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("20") });
            treatmentGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("18") });
            treatmentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            treatmentGrid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLengthValue("25") });
            treatmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLengthValue("80") });
            treatmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var gainStack = new StackLayout();
            object[] gainAncestors = { gainStack, treatmentGrid, treatmentButton, layout, this };
            gainStack.SetValue(StackLayout.SpacingProperty, 0d);
            gainStack.SetValue(Grid.RowSpanProperty, 4);
            gainStack.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

            var icon = new TintedImage();
            var iconSource = new ElementExtension { Path = "Id", Tag = "Icon" };
            icon.SetBinding(Image.SourceProperty, ProvideBinding(iconSource, nameScope, Image.SourceProperty, icon, gainAncestors));
            icon.TintColor = (Color)ProvideStaticResource("DarkPurple", nameScope, TintedImage.TintColorProperty, icon, gainAncestors);
            icon.SetValue(View.MarginProperty, ScaleThicknessValue("0,0,0,5"));
            gainStack.Children.Add(icon);

            var gainLabel = new MultiLabel();
            var baseGain = new ElementExtension { Path = "Value", Id = "This.BaseTreatmentGain" };
            gainLabel.SetBinding(MultiLabel.Value1Property, ProvideBinding(baseGain, nameScope, MultiLabel.Value1Property, gainLabel, gainAncestors));
            gainLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, gainLabel, gainAncestors);
            gainLabel.SetValue(Label.FontSizeProperty, ScaleValue(15d));
            gainLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            gainLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            gainLabel.SetValue(View.MarginProperty, ScaleThicknessValue("0,0,0,5"));
            gainStack.Children.Add(gainLabel);

            var treatmentsProgress = new WelneRel.Forms.Xaml.ProgressBar();
            treatmentsProgress.SetValue(VisualElement.WidthRequestProperty, ScaleValue(50d));
            treatmentsProgress.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            treatmentsProgress.SetValue(VisualElement.HeightRequestProperty, ScaleValue(13d));
            treatmentsProgress.SetValue(WelneRel.Forms.Xaml.ProgressBar.MinimumProperty, 0d);
            var progressMaximum = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentAmount" };
            treatmentsProgress.SetBinding(WelneRel.Forms.Xaml.ProgressBar.MaximumProperty, ProvideBinding(progressMaximum, nameScope, WelneRel.Forms.Xaml.ProgressBar.MaximumProperty, treatmentsProgress, gainAncestors));
            var progressValue = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentsLeft" };
            treatmentsProgress.SetBinding(WelneRel.Forms.Xaml.ProgressBar.ValueProperty, ProvideBinding(progressValue, nameScope, WelneRel.Forms.Xaml.ProgressBar.ValueProperty, treatmentsProgress, gainAncestors));
            treatmentsProgress.SetValue(WelneRel.Forms.Xaml.ProgressBar.CornerRadiusProperty, ScaleValue(8d));
            treatmentsProgress.BackgroundColor = (Color)ProvideStaticResource("Opacity20", nameScope, VisualElement.BackgroundColorProperty, treatmentsProgress, gainAncestors);
            treatmentsProgress.BarColor = (Color)ProvideStaticResource("CollectButtonStart", nameScope, WelneRel.Forms.Xaml.ProgressBar.BarColorProperty, treatmentsProgress, gainAncestors);
            treatmentsProgress.BarBorderColor = (Color)ProvideStaticResource("WhiteOpacity20", nameScope, WelneRel.Forms.Xaml.ProgressBar.BarBorderColorProperty, treatmentsProgress, gainAncestors);
            treatmentsProgress.SetValue(WelneRel.Forms.Xaml.ProgressBar.BorderWidthProperty, ScaleValue(2d));
            treatmentsProgress.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            gainStack.Children.Add(treatmentsProgress);

            var treatmentsCount = new MultiLabel();
            var countLeft = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentsLeft" };
            treatmentsCount.SetBinding(MultiLabel.Value1Property, ProvideBinding(countLeft, nameScope, MultiLabel.Value1Property, treatmentsCount, gainAncestors));
            treatmentsCount.SetValue(MultiLabel.Value2Property, "/");
            var countAmount = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentAmount" };
            treatmentsCount.SetBinding(MultiLabel.Value3Property, ProvideBinding(countAmount, nameScope, MultiLabel.Value3Property, treatmentsCount, gainAncestors));
            treatmentsCount.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, treatmentsCount, gainAncestors);
            treatmentsCount.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            treatmentsCount.SetValue(Label.FontSizeProperty, ScaleValue(10d));
            treatmentsCount.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            gainStack.Children.Add(treatmentsCount);
            treatmentGrid.Children.Add(gainStack);

            var titleLabel = new Label();
            titleLabel.SetValue(Grid.ColumnProperty, 1);
            var title = new ElementExtension { Path = "Id", ToUpper = true };
            titleLabel.SetBinding(Label.TextProperty, ProvideBinding(title, nameScope, Label.TextProperty, titleLabel, gridAncestors));
            titleLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            titleLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            titleLabel.SetValue(Label.FontSizeProperty, ScaleValue(14d));
            titleLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, titleLabel, gridAncestors);
            treatmentGrid.Children.Add(titleLabel);

            var remainingLabel = new MultiLabel();
            remainingLabel.SetValue(Grid.ColumnProperty, 1);
            remainingLabel.SetValue(Grid.RowProperty, 1);
            var remaining = new ElementExtension { Path = "Value", Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentsLeft" };
            remainingLabel.SetBinding(MultiLabel.Value1Property, ProvideBinding(remaining, nameScope, MultiLabel.Value1Property, remainingLabel, gridAncestors));
            remainingLabel.SetValue(MultiLabel.Value2Property, " ");
            remainingLabel.SetValue(MultiLabel.Value3Property, LocalizeText("Remaining", true));
            remainingLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
            remainingLabel.SetValue(Label.FontSizeProperty, ScaleValue(11d));
            remainingLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, remainingLabel, gridAncestors);
            remainingLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            remainingLabel.SetValue(View.MarginProperty, ScaleThicknessValue("0,-3,0,0"));
            treatmentGrid.Children.Add(remainingLabel);

            var descriptionLabel = new Label();
            descriptionLabel.SetValue(Grid.ColumnProperty, 1);
            descriptionLabel.SetValue(Grid.RowProperty, 2);
            var description = new ElementExtension { Path = "Id", Tag = "Description" };
            descriptionLabel.SetBinding(Label.TextProperty, ProvideBinding(description, nameScope, Label.TextProperty, descriptionLabel, gridAncestors));
            descriptionLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
            descriptionLabel.SetValue(Label.FontSizeProperty, ScaleValue(12d));
            descriptionLabel.TextColor = (Color)ProvideStaticResource("LighterGrayText", nameScope, Label.TextColorProperty, descriptionLabel, gridAncestors);
            treatmentGrid.Children.Add(descriptionLabel);

            var durationStack = new StackLayout();
            object[] durationAncestors = { durationStack, treatmentGrid, treatmentButton, layout, this };
            durationStack.SetValue(Grid.RowProperty, 3);
            durationStack.SetValue(Grid.ColumnProperty, 1);
            durationStack.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
            durationStack.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
            durationStack.SetValue(StackLayout.SpacingProperty, ScaleValue(5d));

            var stopwatchIcon = new TintedImage();
            stopwatchIcon.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("StopwatchIcon"));
            stopwatchIcon.TintColor = (Color)ProvideStaticResource("DarkPurple", nameScope, TintedImage.TintColorProperty, stopwatchIcon, durationAncestors);
            durationStack.Children.Add(stopwatchIcon);

            var durationLabel = new Label();
            var duration = new ElementExtension { Path = "Value", Id = "This.TeatmentDuration" };
            durationLabel.SetBinding(Label.TextProperty, ProvideBinding(duration, nameScope, Label.TextProperty, durationLabel, durationAncestors));
            durationLabel.SetValue(Label.FontSizeProperty, ScaleValue(12d));
            durationLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
            durationLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, durationLabel, durationAncestors);
            durationStack.Children.Add(durationLabel);
            treatmentGrid.Children.Add(durationStack);
            treatmentButton.Children.Add(treatmentGrid);
            layout.Children.Add(treatmentButton);

            var noTreatmentsBorder = new WelneRel.Forms.Xaml.Border();
            object[] borderAncestors = { noTreatmentsBorder, layout, this };
            var noTreatmentsLeft = new ElementExtension { Path = "Value" };
            noTreatmentsLeft.Converter = (IValueConverter)ProvideStaticResource("equals", nameScope, converterProperty, noTreatmentsLeft, borderAncestors);
            noTreatmentsLeft.ConverterParameter = "0";
            noTreatmentsLeft.Id = "Player.System.Health.HealthCoachMentalTreatmentLink.Value.TreatmentsLeft";
            noTreatmentsBorder.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(noTreatmentsLeft, nameScope, VisualElement.IsVisibleProperty, noTreatmentsBorder, layoutAncestors));
            noTreatmentsBorder.SetValue(View.MarginProperty, ScaleThicknessValue("20,15,20,8"));
            noTreatmentsBorder.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThicknessValue("10,10"));
            noTreatmentsBorder.SetValue(VisualElement.HeightRequestProperty, ScaleValue(88d));
            noTreatmentsBorder.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, ScaleValue(6d));
            noTreatmentsBorder.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, ScaleValue(3d));
            noTreatmentsBorder.BorderColor = (Color)ProvideStaticResource("WhiteOpacity20", nameScope, WelneRel.Forms.Xaml.Border.BorderColorProperty, noTreatmentsBorder, layoutAncestors);
            noTreatmentsBorder.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            noTreatmentsBorder.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

            var noTreatmentsStack = new StackLayout();
            object[] noTreatmentsAncestors = { noTreatmentsStack, noTreatmentsBorder, layout, this };
            noTreatmentsStack.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            noTreatmentsStack.SetValue(StackLayout.SpacingProperty, 0d);

            var usedAllLabel = new Label();
            usedAllLabel.SetValue(Label.TextProperty, LocalizeText("UsedAllTreatments", true));
            usedAllLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            usedAllLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            usedAllLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, usedAllLabel, noTreatmentsAncestors);
            usedAllLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            usedAllLabel.SetValue(Label.FontSizeProperty, ScaleValue(14d));
            noTreatmentsStack.Children.Add(usedAllLabel);

            var moreTreatmentsLabel = new Label();
            moreTreatmentsLabel.SetValue(Label.TextProperty, LocalizeText("MoreHealthCoachTreatments"));
            moreTreatmentsLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            moreTreatmentsLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            moreTreatmentsLabel.TextColor = (Color)ProvideStaticResource("DarkPurple", nameScope, Label.TextColorProperty, moreTreatmentsLabel, noTreatmentsAncestors);
            moreTreatmentsLabel.SetValue(Label.FontSizeProperty, ScaleValue(12d));
            noTreatmentsStack.Children.Add(moreTreatmentsLabel);
            noTreatmentsBorder.Children.Add(noTreatmentsStack);
            layout.Children.Add(noTreatmentsBorder);

            var activitiesLabel = new Label();
            activitiesLabel.SetValue(Label.TextProperty, LocalizeText("Activities", true));
            activitiesLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            activitiesLabel.SetValue(Label.FontSizeProperty, ScaleValue(14d));
            activitiesLabel.SetValue(View.MarginProperty, ScaleThicknessValue("25,10,25,0"));
            layout.Children.Add(activitiesLabel);

            var activitiesSeparator = new BoxView();
            activitiesSeparator.SetValue(VisualElement.HeightRequestProperty, ScaleValue(1d));
            activitiesSeparator.BackgroundColor = (Color)ProvideStaticResource("Opacity20", nameScope, VisualElement.BackgroundColorProperty, activitiesSeparator, layoutAncestors);
            activitiesSeparator.SetValue(View.MarginProperty, ScaleThicknessValue("25,2,25,0"));
            layout.Children.Add(activitiesSeparator);

            var activityList = new ListView();
            var activities = new ElementExtension
            {
                Path = "Elements",
                Filter = "Type",
                FilterParameter = "Meal",
                Id = "DalvaVan.Game.Systems.Health.Activities.ActivityList"
            };
            activityList.SetBinding(ListView.ItemsSourceProperty, ProvideBinding(activities, nameScope, ListView.ItemsSourceProperty, activityList, layoutAncestors));
            int rowHeight = ((IMarkupExtension<int>)new ScaleIntExtension { Value = 130 }).ProvideValue(null);
            activityList.SetValue(ListView.RowHeightProperty, rowHeight);
            activityList.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            activityList.SetValue(ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);

            var activityTemplate = new DataTemplate();
            var templateLoader = new ActivityRowLoader();
            templateLoader.parentValues = new object[] { activityTemplate, activityList, layout, this };
            templateLoader.root = this;
            ((IDataTemplate)activityTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            activityList.SetValue(ListView.ItemTemplateProperty, activityTemplate);

            var listFooter = new BoxView();
            listFooter.SetValue(VisualElement.HeightRequestProperty, ScaleValue(100d));
            activityList.SetValue(ListView.FooterProperty, listFooter);
            layout.Children.Add(activityList);

            SetValue(ContentView.ContentProperty, layout);
        }

        static IServiceProvider CreateServiceProvider(INameScope nameScope, object targetProperty, object target, params object[] ancestors)
        {
            // Parents run innermost first: the target, then the ancestors in the order given. For
            // an icon with the gain-stack ancestors, the icon comes first and the page comes last.
            var parents = new object[ancestors.Length + 1];
            parents[0] = target;
            ancestors.CopyTo(parents, 1);

            var serviceProvider = new XamlServiceProvider();
            // Gives the extension the target object, its property and the parent chain.
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
            // The service key is the interface found on NameScopeProvider by name.
            serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
            // The default prefix maps to the Xamarin.Forms schema, "x" to the XAML schema, and
            // "welnerel" to this library's namespace.
            var namespaceResolver = new XmlNamespaceResolver();
            namespaceResolver.Add("", "http://xamarin.com/schemas/2014/forms");
            namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            namespaceResolver.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
            // Type names resolve against this class's assembly.
            serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(HealthMealBoostListFragment).Assembly));
            return serviceProvider;
        }

        static object ProvideStaticResource(string key, INameScope nameScope, object targetProperty, object target, params object[] ancestors)
        {
            var extension = new StaticResourceExtension { Key = key };
            return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(nameScope, targetProperty, target, ancestors));
        }

        static BindingBase ProvideBinding(ElementExtension extension, INameScope nameScope, object targetProperty, object target, params object[] ancestors)
        {
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(nameScope, targetProperty, target, ancestors));
        }

        static double ScaleValue(double value)
        {
            // The provider is null, so the scale extensions must work without any services.
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        static Thickness ScaleThicknessValue(string value)
        {
            // The string is parsed first, so "10,15" becomes 10 horizontally and 15 vertically,
            // and is then scaled.
            var extension = new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
            return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
        }

        static GridLength ScaleGridLengthValue(string value)
        {
            // "20" is parsed to an absolute length of 20 before scaling.
            var extension = new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) };
            return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
        }

        static string LocalizeText(string id, bool toUpper = false)
        {
            var extension = new LocalizeExtension();
            // ToUpper is set only when requested and otherwise keeps the extension's own default.
            if (toUpper)
                extension.ToUpper = true;
            extension.Id = id;
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }
    }
}
