/*
 * Builds a single row view in code: a grid holding a gray tinted icon in a narrow, scaled-width
 * column and a dotted line whose left and right texts are bound to Id and Value. LookupColor
 * supplies the gray, checking this view's own resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BizTeamDetailsListFragment : MaskedContentView
    {
        /// <summary>
        /// Each call creates a new grid and new child views, so rows share nothing except the
        /// colors they look up.
        /// </summary>
        private View LoadDataTemplate ()
        {
            var grid = new Grid { ColumnSpacing = 0 };

            var rowHeight = new ScaleGridLengthExtension { Value = new GridLength (20) };
            // The markup extension is invoked directly through IMarkupExtension, with null passed
            // where XAML would supply a service provider.
            grid.RowDefinitions.Add (new RowDefinition { Height = ((IMarkupExtension<GridLength>)rowHeight).ProvideValue (null) });

            var iconColumnWidth = new ScaleGridLengthExtension { Value = new GridLength (25) };
            grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ((IMarkupExtension<GridLength>)iconColumnWidth).ProvideValue (null) });
            // The star column takes all the width left over after the 25-unit icon column.
            grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });

            var icon = new TintedImage ();
            icon.TintColor = LookupColor ("Gray");
            var iconSource = new ElementExtension { Path = "Id", Tag = "Icon" };
            icon.SetBinding (Image.SourceProperty, ((IMarkupExtension<BindingBase>)iconSource).ProvideValue (null));
            var iconWidth = new ScaleExtension { Value = 20d };
            icon.WidthRequest = ((IMarkupExtension<double>)iconWidth).ProvideValue (null);
            // End alignment keeps the 20-wide icon beside the dotted line and leaves the column's
            // spare width on its left.
            icon.HorizontalOptions = LayoutOptions.End;
            grid.Children.Add (icon);

            var line = new DottedLine ();
            // Column index 1 is the star column to the right of the icon.
            Grid.SetColumn (line, 1);
            line.LeftColor = LookupColor ("Gray");
            line.RightColor = LookupColor ("Gray");
            line.BackgroundColor = Color.Default;
            var leftText = new ElementExtension { Path = "Id" };
            line.SetBinding (DottedLine.LeftTextProperty, ((IMarkupExtension<BindingBase>)leftText).ProvideValue (null));
            var margin = new ScaleThicknessExtension { Value = new Thickness (5, 0, 5, 0) };
            line.Margin = ((IMarkupExtension<Thickness>)margin).ProvideValue (null);
            var rightText = new ElementExtension { Path = "Value" };
            line.SetBinding (DottedLine.RightTextProperty, ((IMarkupExtension<BindingBase>)rightText).ProvideValue (null));
            line.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add (line);

            return grid;
        }

        private Color LookupColor (string key)
        {
            object value;
            // Local resources win over application ones, and a null local dictionary goes straight
            // to the application lookup.
            if (Resources != null && Resources.TryGetValue (key, out value))
                return (Color)value;
            // The cast throws if the stored value is not a Color.
            return (Color)Application.Current.Resources[key];
        }
    }
}
