/*
 * Builds, in code, a grid of five draggable defensive-drill buttons, each with a pulsing beacon,
 * an icon, a caption on a colored border and a level tag. The constructor calls
 * InitializeComponent, which first installs the resource dictionary that CreateDrill reads and
 * then calls CreateDrill once per drill with its own offsets. Each value that XAML markup would
 * supply (scaling, localized text, element bindings) is obtained by calling the extension's
 * ProvideValue directly. Bindings pass through ValueTargetProvider so that the extension can see
 * the target object and property.
 */
using System;
using WelneRel.Core;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
    public partial class DefenseDrillSelectionView : Grid
    {
        public DefenseDrillSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resources must be assigned before any CreateDrill call, because CreateDrill reads
        /// "OpaquePink", "TransparentPink" and the converter from this view's Resources. The two
        /// pinks are RGBA values that differ only in alpha, so the beacon fades from full magenta
        /// to fully transparent.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.Add("abilityBackgroundColorConverter", new GameAbilityBackgroundColorConverter { SelectedColor = (Color)ApplicationResource("PlusPink") });
            resources.Add("OpaquePink", new Color(1, 0, 1, 1));
            resources.Add("TransparentPink", new Color(1, 0, 1, 0));
            Resources = resources;

            HeightRequest = Scaled(405);

            _blockDraggableView = CreateDrill("D-Blocking", "LockerRoom-PvE-Def-BlockShot", "DefBLOCK", "BlockShot", 10, 0, -125,
                out _blockButton, out _blockBeacon, out _blockBorder);
            _lowpostDraggableView = CreateDrill("D-LowPost", "LockerRoom-PvE-Def-LowPost", "DefLOWPOST", "LowPost", 10, -125, -55,
                out _lowPostButton, out _lowPostBeacon, out _lowpostBorder);
            _pressureDraggableView = CreateDrill("D-Pressure", "LockerRoom-PvE-Def-Pressure", "DefPRESSURE", "Pressure", 10, 125, -55,
                out _pressureButton, out _pressureBeacon, out _pressureBorder);
            _closeOutDraggableView = CreateDrill("D-CloseOut", "LockerRoom-PvE-Def-CloseOut", "DefCLOSEOUT", "CloseOut", 9, -65, 65,
                out _closeOutButton, out _closeOutBeacon, out _closeoutBorder);
            _slidesDraggableView = CreateDrill("D-Slides", "LockerRoom-PvE-Def-Slides", "DefSLIDES", "Slides", 10, 65, 65,
                out _slidesButton, out _slidesBeacon, out _slidesBorder);
        }

        /// <summary>
        /// Builds one drill, adds its wrapper to this grid's Children and returns the wrapper,
        /// handing back the button, beacon and border through out parameters for the caller to
        /// keep. translationX and translationY are unscaled offsets from the centered position: for
        /// example, -125 and -55 put the low-post drill to the left of center and slightly above
        /// it, after both pass through Scaled.
        /// </summary>
        DraggableContentView CreateDrill(string styleId, string elementId, string imageSource, string captionId, double captionSize,
            double translationX, double translationY, out Button button, out BeaconView beacon, out Border border)
        {
            var draggableView = new DraggableContentView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = Scaled(110),
                TranslationY = Scaled(translationY)
            };
            // A zero X offset is not set, so the drill keeps its default horizontal position at
            // the center.
            if (translationX != 0)
                draggableView.TranslationX = Scaled(translationX);
            // The wrapper and the button bind IsEnabled to the same Disabled element, so dragging
            // and tapping follow the same value.
            SetElementBinding(draggableView, IsEnabledProperty, DisabledElement(styleId));

            button = new Button { StyleId = styleId };
            button.SetValue(Button.ElementIdProperty, elementId);
            button.SetValue(Button.ArrowTranslationRangeProperty, Scaled(2));
            button.SetValue(Button.ArrowTranslateYProperty, Scaled(-55));
            SetElementBinding(button, IsEnabledProperty, DisabledElement(styleId));
            button.BackgroundColor = Color.Transparent;

            // Row 0 takes the remaining height, and the beacon and icon are stacked in it. Row 1
            // is a scaled strip of 20 units that holds the caption border.
            var drillGrid = new Grid { RowSpacing = Scaled(3) };
            drillGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            drillGrid.RowDefinitions.Add(new RowDefinition { Height = ScaledGridLength(new GridLength(20)) });

            beacon = new BeaconView
            {
                StartColor = (Color)Resources["OpaquePink"],
                EndColor = (Color)Resources["TransparentPink"]
            };
            beacon.SetValue(Animations.IdleLengthProperty, 1000);
            drillGrid.Children.Add(beacon);

            drillGrid.Children.Add(new Image { Source = ImageSource.FromFile(imageSource) });

            border = new Border
            {
                WidthRequest = Scaled(85),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(border, 1);
            // Every drill's border binds to the shared "_DefensiveSelection" element, with its own
            // styleId as the converter parameter. This lets the converter compare the current
            // selection with this particular drill.
            SetElementBinding(border, BackgroundColorProperty, new ElementExtension
            {
                Trigger = "_DefensiveSelection",
                Converter = (IValueConverter)Resources["abilityBackgroundColorConverter"],
                ConverterParameter = styleId,
                Id = "_DefensiveSelection"
            });
            border.SetValue(Border.BorderRadiusProperty, Scaled(5));

            var caption = new Label
            {
                Text = Localized(captionId),
                FontSize = Scaled(captionSize),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            caption.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            border.Children.Add(caption);
            drillGrid.Children.Add(border);
            button.Children.Add(drillGrid);

            var levelGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                TranslationY = Scaled(10)
            };
            levelGrid.Children.Add(new Image { Source = ImageSource.FromFile("LevelTAG") });

            var level = new Label();
            // The level text binds to the Value of the element "This." plus the styleId, for
            // example "This.D-Slides".
            SetElementBinding(level, Label.TextProperty, new ElementExtension { Path = "Value", Id = "This." + styleId });
            level.VerticalTextAlignment = TextAlignment.Center;
            level.HorizontalTextAlignment = TextAlignment.Center;
            level.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            level.FontSize = Scaled(14);
            levelGrid.Children.Add(level);
            button.Children.Add(levelGrid);

            draggableView.Content = button;
            Children.Add(draggableView);
            return draggableView;
        }

        /// <summary>
        /// Builds an IsEnabled binding to the Value of "This.&lt;styleId&gt;.Disabled", passed
        /// through the application-level converter keyed "notEquals" with the parameter "1".
        /// </summary>
        static ElementExtension DisabledElement(string styleId)
        {
            return new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)ApplicationResource("notEquals"),
                ConverterParameter = "1",
                Id = "This." + styleId + ".Disabled"
            };
        }

        static void SetElementBinding(BindableObject target, BindableProperty property, ElementExtension element)
        {
            // ElementExtension resolves its binding against an IProvideValueTarget, which is why
            // the target and property are wrapped in a ValueTargetProvider first.
            var binding = ((IMarkupExtension<BindingBase>)element).ProvideValue(new ValueTargetProvider(target, property));
            target.SetBinding(property, binding);
        }

        static object ApplicationResource(string key)
        {
            return Application.Current.Resources[key];
        }

        static double Scaled(double value)
        {
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        static GridLength ScaledGridLength(GridLength value)
        {
            return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
        }

        static string Localized(string id)
        {
            return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null);
        }

        /// <summary>
        /// A minimal service provider that answers only IProvideValueTarget, returning itself. Any
        /// other service type gets null.
        /// </summary>
        class ValueTargetProvider : IServiceProvider, IProvideValueTarget
        {
            public ValueTargetProvider(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; private set; }

            public object TargetProperty { get; private set; }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
