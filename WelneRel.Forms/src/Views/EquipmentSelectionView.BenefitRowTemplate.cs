/*
 * Defines, for the EquipmentSelectionView grid, a set of gear-type bit values and the row template
 * for its gear list. Each row is a ViewCell holding a horizontal stack with an icon and a
 * dotted-line label, both bound to the row item's Id and Value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// View used to display a list of readied gear and gear currently in a player suit
    /// </summary>
    public partial class EquipmentSelectionView : Grid
    {
        #region Declarations

        /// <summary>
        /// Currently selected gear type
        /// </summary>
        enum GearType
        {
            /// <summary>
            /// Each value is a separate bit, and All is its own bit (128) rather than the sum of
            /// the others (2+4+8+16+32+64 = 126).
            /// </summary>
            Apex = 2,
            Heroic = 4,
            Superior = 8,
            Rare = 16,
            Unique = 32,
            Popular = 64,
            All = 128
        }

        #endregion
        #region Methods

        /// <summary>
        /// Data template for gear list item
        /// </summary>
        /// <returns></returns>
        object LoadDataTemplate()
        {
            // The factory lambda runs for each row the list creates, so every row gets its own
            // controls and bindings.
            return new DataTemplate(() =>
            {
                var view = new StackLayout() {Orientation = StackOrientation.Horizontal, Spacing = 0};
                // The 20 size and the 10 right margin go through the scale extensions, which are
                // called directly with a null service provider.
                var image = new Xaml.Image()
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HeightRequest = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 20 }).ProvideValue(null),
                    WidthRequest = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 20 }).ProvideValue(null),
                    Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 10, 0) }).ProvideValue(null)
                };
                // The icon source binds to the same Id path as the label, with the "Icon" tag
                // passed to the extension.
                image.SetBinding(Image.SourceProperty,
                    ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension { Path = "Id", Tag = "Icon" }).ProvideValue(null));

                var label = new Xaml.DottedLine() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center,
                    Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 10, 0) }).ProvideValue(null)
                };
                // Id fills the left text and Value fills the right text of the dotted line.
                label.SetBinding(Xaml.DottedLine.LeftTextProperty,
                    ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension { Path = "Id" }).ProvideValue(null));
                label.SetBinding(Xaml.DottedLine.RightTextProperty,
                    ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension { Path = "Value" }).ProvideValue(null));
                // The image is added first, so it sits to the left of the label.
                view.Children.Add(image);
                view.Children.Add(label);

                // The content is wrapped in a ViewCell because the template must produce a cell,
                // not a bare view.
                return new ViewCell{View = view};
            });
        }

        #endregion
    }
}
