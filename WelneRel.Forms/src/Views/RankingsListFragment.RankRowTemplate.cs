/*
 * Builds one ranking-list row in code rather than XAML and returns it as a ViewCell. The row is a
 * Border holding a one-row, three-column Grid: the avatar or icon sits in column 0, the name, rank
 * badge and fame sit in columns 1 and 2, and each piece is bound to the current row item. Sizes,
 * margins and grid lengths pass through the Scale helpers, which each create a new scaling markup
 * extension and call ProvideValue with a null service provider. Converters and colours come from
 * FindResource, which searches this view, then its parents, then the application.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class RankingsListFragment : MaskedContentView
    {
        /// <summary>
        /// Builds one list row as a ViewCell, returned as object. The name, avatar, level, rank
        /// and fame are read through Element bindings that follow the row; the other binding
        /// paths are indexers such as "[Type]".
        /// </summary>
        private object LoadDataTemplate ()
        {
            // Every view is created first and only configured afterwards. Nothing is put on the
            // ViewCell until the whole tree is built, so the cell's View is complete when it is
            // set.
            var mainFrame = new Border ();
            var rankCell = new Grid ();
            var rowD = new RowDefinition ();
            var colD = new ColumnDefinition ();
            var colD1 = new ColumnDefinition ();
            var colD2 = new ColumnDefinition ();
            var avatar = new AvatarIconView ();
            var icon = new WelneRel.Forms.Xaml.Image ();
            var stkHorizontal = new StackLayout ();
            var icon2 = new WelneRel.Forms.Xaml.Image ();
            var name = new Label ();
            var rnkCellTitle = new Border ();
            var title = new MultiLabel ();
            var local = new LocalizeExtension ();
            var rank = new Label ();
            var viewCell = new ViewCell ();

            mainFrame.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (15, 0, 15, 5)));
            mainFrame.SetValue (Border.BorderWidthProperty, Scale (3.0));
            mainFrame.SetValue (Border.BorderRadiusProperty, Scale (8.0));
            // The border colour is bound to "[rank_order]" through the "rankColorConverter"
            // resource, which is not defined, so rows keep the default border colour.
            mainFrame.SetBinding (Border.BorderColorProperty, new Binding ("[rank_order]", converter: (IValueConverter)FindResource ("rankColorConverter")));
            // Unboxing casts a null lookup result to Color and throws, so "Opacity30" must
            // resolve. The same holds for "DarkPurple" below.
            mainFrame.BackgroundColor = (Color)FindResource ("Opacity30");

            rankCell.SetValue (Grid.ColumnSpacingProperty, 0.0);
            rankCell.SetValue (Grid.RowSpacingProperty, 0.0);

            // The single row is 112 scaled units tall. Column 0 is a fixed 95 scaled units wide,
            // and columns 1 and 2 split the remaining width equally, since both are Star.
            rowD.SetValue (RowDefinition.HeightProperty, ScaleGridLength (new GridLength (112)));
            rankCell.RowDefinitions.Add (rowD);
            colD.SetValue (ColumnDefinition.WidthProperty, ScaleGridLength (new GridLength (95)));
            rankCell.ColumnDefinitions.Add (colD);
            colD1.SetValue (ColumnDefinition.WidthProperty, GridLength.Star);
            rankCell.ColumnDefinitions.Add (colD1);
            colD2.SetValue (ColumnDefinition.WidthProperty, GridLength.Star);
            rankCell.ColumnDefinitions.Add (colD2);

            // The avatar and the icon both use the default column 0 with the same size, margin and
            // offset, so they overlap. Which one shows depends on the "equals" and "notEquals"
            // converters applied to "[Type]" with the same "Global" parameter.
            avatar.SetBinding (VisualElement.IsVisibleProperty, new Binding ("[Type]", converter: (IValueConverter)FindResource ("equals"), converterParameter: "Global"));
            avatar.SetValue (VisualElement.WidthRequestProperty, Scale (75.0));
            avatar.SetValue (VisualElement.HeightRequestProperty, Scale (75.0));
            avatar.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Start);
            avatar.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (0, 5, 0, 0)));
            avatar.SetValue (Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Center);
            avatar.SetValue (VisualElement.TranslationYProperty, Scale (2.0));
            avatar.SetBinding (AvatarIconView.AvatarProperty, new ElementExtension { Id = "This.Properties.Avatar", Path = "Value" }.ProvideValue (null));
            avatar.SetBinding (AvatarIconView.LevelProperty, new ElementExtension { Id = "This.Properties.Level", Path = "Value" }.ProvideValue (null));
            // DarkLayout is a plain property assignment, not a bindable SetValue, so it is fixed
            // for every row.
            avatar.DarkLayout = true;

            rankCell.Children.Add (avatar);

            icon.SetBinding (VisualElement.IsVisibleProperty, new Binding ("[Type]", converter: (IValueConverter)FindResource ("notEquals"), converterParameter: "Global"));
            icon.SetValue (VisualElement.WidthRequestProperty, Scale (75.0));
            icon.SetValue (VisualElement.HeightRequestProperty, Scale (75.0));
            icon.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Start);
            icon.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (0, 5, 0, 0)));
            icon.SetValue (Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Center);
            icon.SetValue (VisualElement.TranslationYProperty, Scale (2.0));
            // The string overload of SetBinding builds a default Binding on the "[Icon]" indexer
            // path.
            icon.SetBinding (Xamarin.Forms.Image.SourceProperty, "[Icon]");

            rankCell.Children.Add (icon);

            // The name row and the rank badge share column 1 and are both vertically centred in
            // the 112-unit row. The -30 top margin here and the +23 margin on the badge set them
            // apart, placing the name above the badge.
            stkHorizontal.SetValue (Grid.ColumnProperty, 1);
            stkHorizontal.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
            stkHorizontal.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
            stkHorizontal.SetValue (StackLayout.SpacingProperty, Scale (5.0));
            stkHorizontal.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (0, -30, 0, 0)));

            // The small icon next to the name uses the same visibility condition as the large
            // avatar. Its 25×25 size is not passed through Scale, unlike the other sizes in this
            // row.
            icon2.SetBinding (VisualElement.IsVisibleProperty, new Binding ("[Type]", converter: (IValueConverter)FindResource ("equals"), converterParameter: "Global"));
            icon2.SetBinding (Xamarin.Forms.Image.SourceProperty, "[Icon]");
            icon2.SetValue (VisualElement.WidthRequestProperty, 25.0);
            icon2.SetValue (VisualElement.HeightRequestProperty, 25.0);
            icon2.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
            stkHorizontal.Children.Add (icon2);

            // Tail truncation keeps a long name on one line inside column 1, so it cannot push the
            // badge or the fame label.
            name.SetBinding (Label.TextProperty, new ElementExtension { Id = "This.Properties.Name", Path = "Value" }.ProvideValue (null));
            name.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            name.SetValue (Label.FontSizeProperty, Scale (14.0));
            name.SetValue (Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            stkHorizontal.Children.Add (name);

            rankCell.Children.Add (stkHorizontal);

            rnkCellTitle.SetValue (Grid.ColumnProperty, 1);
            rnkCellTitle.SetValue (VisualElement.BackgroundColorProperty, Color.White);
            rnkCellTitle.SetValue (Border.BorderRadiusProperty, Scale (4.0));
            rnkCellTitle.SetValue (Xamarin.Forms.Layout.PaddingProperty, ScaleThickness (new Thickness (7, 2)));
            rnkCellTitle.SetValue (Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Start);
            rnkCellTitle.SetValue (Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
            rnkCellTitle.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (0, 23, 0, 0)));

            // The localized "Rank" text is read once here and stored with SetValue, not bound.
            // Each built row keeps whatever text was current when the template ran.
            local.ToUpper = true;
            local.Id = "Rank";

            // The MultiLabel joins three parts: the upper-cased localized word, a space, and the
            // bound rank number. The rank is read from "This.rank_order" directly, not from under
            // Properties.
            title.SetValue (MultiLabel.Value1Property, ((IMarkupExtension<string>)local).ProvideValue (null));
            title.SetValue (MultiLabel.Value2Property, " ");
            title.SetBinding (MultiLabel.Value3Property, new ElementExtension { Id = "This.rank_order", Path = "Value" }.ProvideValue (null));
            title.TextColor = (Color)FindResource ("DarkPurple");
            title.SetValue (Fonts.FontTypeProperty, FontType.Bold);
            title.SetValue (Label.FontSizeProperty, Scale (10.0));

            rnkCellTitle.Children.Add (title);
            rankCell.Children.Add (rnkCellTitle);

            // Despite its name, this label shows the player's fame formatted by the "number"
            // converter, right-aligned in column 2. Its -30 top margin matches the name row.
            rank.SetBinding (Label.TextProperty, new ElementExtension { Id = "This.Properties.Fame", Path = "Value", Converter = (IValueConverter)FindResource ("number") }.ProvideValue (null));
            rank.SetValue (Grid.ColumnProperty, 2);
            rank.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
            rank.SetValue (Label.HorizontalTextAlignmentProperty, TextAlignment.End);
            rank.SetValue (Xamarin.Forms.View.MarginProperty, ScaleThickness (new Thickness (0, -30, 15, 0)));
            rank.SetValue (Label.FontSizeProperty, Scale (14.0));
            rank.SetValue (Fonts.FontTypeProperty, FontType.Italic);

            rankCell.Children.Add (rank);

            mainFrame.Children.Add (rankCell);

            viewCell.View = mainFrame;

            return viewCell;
        }

        /// <summary>
        /// Walks from this view up through Parent, and the first VisualElement whose Resources
        /// contain the key wins, so nearer dictionaries override farther ones. Parents that are not
        /// VisualElements are skipped. Application.Current is checked last, and the result is null
        /// when no dictionary has the key. Because LoadDataTemplate calls this on the fragment,
        /// only the parents attached at that moment are searched.
        /// </summary>
        private object FindResource (string key)
        {
            object value;
            for (Element element = this; element != null; element = element.Parent) {
                var visual = element as VisualElement;
                if (visual != null && visual.Resources != null && visual.Resources.TryGetValue (key, out value))
                    return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Each call creates a fresh ScaleExtension. For example, Scale(8.0) returns whatever the
        /// extension maps 8.0 to for the border radius.
        /// </summary>
        private static double Scale (double value)
        {
            var scaled = new ScaleExtension ();
            scaled.Value = value;
            return ((IMarkupExtension<double>)scaled).ProvideValue (null);
        }

        /// <summary>
        /// Same pattern for Thickness values. The two-value Thickness(7, 2) means 7 left and right
        /// and 2 top and bottom before scaling.
        /// </summary>
        private static Thickness ScaleThickness (Thickness value)
        {
            var sthkXsc = new ScaleThicknessExtension ();
            sthkXsc.Value = value;
            return ((IMarkupExtension<Thickness>)sthkXsc).ProvideValue (null);
        }

        /// <summary>
        /// Same pattern for GridLength values. The scaled 112 and 95 used above are absolute
        /// lengths, while Star columns are used without scaling.
        /// </summary>
        private static GridLength ScaleGridLength (GridLength value)
        {
            var sgr = new ScaleGridLengthExtension ();
            sgr.Value = value;
            return ((IMarkupExtension<GridLength>)sgr).ProvideValue (null);
        }
    }
}
