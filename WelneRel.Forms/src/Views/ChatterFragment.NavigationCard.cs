/*
 * Builds one chat card entirely in code for use as a data template. An icon, two labels, a
 * timestamp and a pair of icon buttons sit in a three-row grid, which is wrapped in a rounded
 * white border. Sizes and margins go through the scale helpers, and bindings are created by
 * ElementExtension objects. Colours and the time converter are looked up by key, first on this
 * fragment's ancestors and then in the application. Each call returns a new border with its own
 * name scope, so every card gets fresh controls.
 */
using System;
using System.Collections.Generic;

using WelneRel.Forms.Xaml;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class ChatterFragment : Grid
    {
        #region DataTemplate

        internal object LoadDataTemplate()
        {
            var icon = new Xamarin.Forms.Image
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = Scale(70),
                WidthRequest = Scale(70),
            };
            // The icon is added to grid column 0 spanning rows 0 and 1, so it sits beside both the
            // name and the id labels.
            icon.SetBinding(Xamarin.Forms.Image.SourceProperty, Element(new ElementExtension { Path = "Value", Tag = "Icon", Id = "This.FromID" }));

            var nameLabel = new Xamarin.Forms.Label()
            {
                FontSize = Scale(16),
                TextColor = (Color)FindResource("BlueText"),
            };
            nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Element(new ElementExtension { Path = "Value", Id = "This.FromID" }));

            var idLabel = new Xamarin.Forms.Label()
            {
                FontSize = Scale(16),
                TextColor = (Color)FindResource("Gray"),
            };
            idLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Element(new ElementExtension { Path = "Id" }));

            var timeLabel = new Xamarin.Forms.Label()
            {
                FontSize = Scale(12),
                TextColor = (Color)FindResource("Gray"),
                VerticalOptions = LayoutOptions.Center,
            };
            // The binding runs through the "timeAgo" converter. If that resource key is absent,
            // FindResource throws and the whole template fails to build.
            timeLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Element(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)FindResource("timeAgo"),
                Id = "This.ReceivedTime",
            }));

            var navigate = new WelneRel.Forms.Xaml.Button()
            {
                ElementId = "Chatter-Navigate",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new WelneRel.Forms.Xaml.Image()
                    {
                        // The converter turns a plain file name into an ImageSource, the same
                        // conversion XAML applies to a Source attribute string.
                        Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("Navigate.png"),
                    },
                },
            };

            var delete = new WelneRel.Forms.Xaml.Button()
            {
                ElementId = "Chatter-Delete",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new WelneRel.Forms.Xaml.Image()
                    {
                        Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("Delete.png"),
                    },
                },
            };

            // This panel shares grid cell (column 1, row 2) with timeLabel. End alignment keeps
            // the buttons at the right of that cell, while the label starts at the left.
            var buttons = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    navigate,
                    delete,
                }
            };

            // The star rows split the leftover height 1:3; with 80 units to spare, row 0 gets 20
            // and row 1 gets 60. The Auto row fits the time and buttons.
            var grid = new Grid
            {
                Margin = ScaleThickness(new Thickness(10, 10)),
                ColumnDefinitions =
                {
                    new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                    new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                },
                RowDefinitions =
                {
                    new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                    new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*") },
                    new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                },
            };
            // The arguments are left, right, top, bottom, with exclusive right and bottom, so this
            // covers column 0 and rows 0 to 1.
            grid.Children.Add(icon, 0, 1, 0, 2);
            grid.Children.Add(nameLabel, 1, 0);
            grid.Children.Add(idLabel, 1, 1);
            grid.Children.Add(timeLabel, 1, 2);
            grid.Children.Add(buttons, 1, 2);

            var border = new WelneRel.Forms.Xaml.Border
            {
                Margin = ScaleThickness(new Thickness(20, 2)),
                BackgroundColor = Color.White,
                BorderColor = (Color)FindResource("ProgressBarBorderPurple"),
                BorderWidth = Scale(3),
                BorderRadius = Scale(8),
                Children =
                {
                    grid,
                }
            };

            // A scope is created on every call, so the names registered below never collide across
            // cards, as they could in one shared scope.
            var nameScope = new NameScope();
            NameScope.SetNameScope(border, nameScope);
            ((INameScope)nameScope).RegisterName("_navigate", navigate);
            ((INameScope)nameScope).RegisterName("_delete", delete);

            return border;
        }

        private static double Scale(double value)
        {
            // The markup extension is called directly outside XAML loading, so no service provider
            // is passed.
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        private static Thickness ScaleThickness(Thickness value)
        {
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }

        private static BindingBase Element(ElementExtension extension)
        {
            // Turns the extension's settings into a ready BindingBase, mirroring what the XAML
            // parser would do with it.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }

        private object FindResource(string key)
        {
            object value;
            // Walks from this fragment up through its parents, so a key defined closer to the
            // fragment wins over one defined further out. Only VisualElement ancestors carry
            // resources.
            for (Xamarin.Forms.Element element = this; element != null; element = element.Parent)
            {
                var visual = element as VisualElement;
                if (visual != null && visual.Resources != null && visual.Resources.TryGetValue(key, out value))
                    return value;
            }

            // Application-wide resources are checked only after every ancestor has missed.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // A missing key is a hard failure rather than a null, so the casts at the call sites
            // never see null.
            throw new KeyNotFoundException(key);
        }

        #endregion
    }
}
