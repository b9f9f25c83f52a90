/*
 * Builds, in code, the visual tree for one notification entry in the chatter list: a white rounded
 * border around a grid holding a sender icon, sender and id labels, a relative received time, and
 * No and Yes buttons. LoadDataTemplate creates every element on each call and returns the root
 * border, so callers never share element instances. Sizes, margins, bindings, commands and
 * localized text all come from the static helpers at the bottom, each of which creates one of the
 * app's markup extensions and evaluates it at once. Colors set by dynamic resource key follow
 * later changes to those resources.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.ViewModels;
using WelneRel.Core;
using Border = WelneRel.Forms.Xaml.Border;
using XamlButton = WelneRel.Forms.Xaml.Button;
using ScaleExtension = WelneRel.Forms.Xaml.ScaleExtension;
using ScaleThicknessExtension = WelneRel.Forms.Xaml.ScaleThicknessExtension;
using ElementExtension = WelneRel.Forms.Xaml.ElementExtension;
using ActionExtension = WelneRel.Forms.Xaml.ActionExtension;
using LocalizeExtension = WelneRel.Forms.Xaml.LocalizeExtension;
using Fonts = WelneRel.Forms.Xaml.Fonts;
using FontType = WelneRel.Forms.Xaml.FontType;

namespace WelneRel.Forms.Views
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class ChatterFragment : Grid
    {

        /// <summary>
        /// Private and stateless, so only ChatterFragment can create it, and LoadDataTemplate is
        /// its only non-private member.
        /// </summary>
        private sealed class NotificationTemplate
        {
            /// <summary>
            /// Nothing is cached between calls; each call builds and returns a complete new tree
            /// rooted at the border.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var border = new Border();
                border.Margin = ScaleThickness(new Thickness(20, 2));
                border.BackgroundColor = Color.White;
                // Dynamic resources look the color up by key, so a change to
                // ProgressBarBorderPurple in the resources restyles existing borders too.
                border.SetDynamicResource(Border.BorderColorProperty, "ProgressBarBorderPurple");
                border.SetValue(Border.BorderWidthProperty, Scale(3));
                border.SetValue(Border.BorderRadiusProperty, Scale(8));

                var grid = new Grid();
                grid.Margin = ScaleThickness(new Thickness(10, 10));
                // Column 0 is as wide as its widest child, which is the 70-unit icon or the time
                // label; column 1 takes the rest.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Rows 0 and 1 split the height left after the Auto row 2 in a 1:3 ratio; with 100
                // units left, row 0 gets 25 and row 1 gets 75.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var icon = new Image();
                icon.SetBinding(Image.SourceProperty, Element(new ElementExtension { Tag = "Icon", Path = "Value", Id = "This.FromID" }));
                // Spanning rows 0 and 1 keeps the icon beside both the sender label and the id
                // label.
                Grid.SetRowSpan(icon, 2);
                icon.VerticalOptions = LayoutOptions.Start;
                icon.HorizontalOptions = LayoutOptions.Center;
                icon.HeightRequest = Scale(70);
                icon.WidthRequest = Scale(70);
                grid.Children.Add(icon);

                var fromLabel = new Label();
                // Same Id and Path as the icon binding, differing only in having no Tag.
                fromLabel.SetBinding(Label.TextProperty, Element(new ElementExtension { Path = "Value", Id = "This.FromID" }));
                fromLabel.FontSize = Scale(16);
                Grid.SetColumn(fromLabel, 1);
                fromLabel.SetDynamicResource(Label.TextColorProperty, "BlueText");
                grid.Children.Add(fromLabel);

                var idLabel = new Label();
                idLabel.SetBinding(Label.TextProperty, Element(new ElementExtension { Path = "Id" }));
                idLabel.FontSize = Scale(16);
                Grid.SetRow(idLabel, 1);
                Grid.SetColumn(idLabel, 1);
                idLabel.SetDynamicResource(Label.TextColorProperty, "Gray");
                grid.Children.Add(idLabel);

                var timeLabel = new Label();
                var timeBinding = new ElementExtension();
                timeBinding.Path = "Value";
                // The indexer throws if no "timeAgo" resource is registered, and the cast throws
                // if that resource is not an IValueConverter, so the application must register it
                // before any template is loaded.
                timeBinding.Converter = (IValueConverter)Application.Current.Resources["timeAgo"];
                timeBinding.Id = "This.ReceivedTime";
                timeLabel.SetBinding(Label.TextProperty, Element(timeBinding));
                timeLabel.FontSize = Scale(12);
                // No column is set, so the time sits in column 0 under the icon, while the action
                // buttons share row 2 in column 1.
                Grid.SetRow(timeLabel, 2);
                timeLabel.HorizontalOptions = LayoutOptions.Center;
                timeLabel.SetDynamicResource(Label.TextColorProperty, "Gray");
                timeLabel.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(timeLabel);

                var actions = new StackLayout();
                Grid.SetRow(actions, 2);
                Grid.SetColumn(actions, 1);
                actions.Orientation = StackOrientation.Horizontal;
                // End alignment pushes the buttons to the right edge, with No placed before Yes.
                actions.HorizontalOptions = LayoutOptions.End;
                actions.VerticalOptions = LayoutOptions.FillAndExpand;

                var noButton = new XamlButton();
                // Each button gets its own element id, so the two can be told apart by id.
                noButton.SetValue(XamlButton.ElementIdProperty, "Chatter-Notification-No");
                noButton.SetValue(XamlButton.CommandProperty, Action("This.No"));
                noButton.WidthRequest = Scale(60);
                noButton.HeightRequest = Scale(30);
                // The No button is outlined: transparent fill with a 3-unit BlueText border,
                // against the filled Yes button below.
                noButton.BackgroundColor = Color.Transparent;
                noButton.SetValue(Border.BorderWidthProperty, Scale(3));
                noButton.SetValue(Border.BorderRadiusProperty, Scale(8));
                noButton.SetDynamicResource(Border.BorderColorProperty, "BlueText");
                noButton.Margin = ScaleThickness(new Thickness(0, 0, 10, 0));

                var noLabel = new Label();
                noLabel.SetDynamicResource(Label.TextColorProperty, "BlueText");
                noLabel.Text = Localize("No");
                noLabel.HorizontalTextAlignment = TextAlignment.Center;
                noLabel.VerticalTextAlignment = TextAlignment.Center;
                noLabel.FontSize = Scale(10);
                noLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
                noButton.Children.Add(noLabel);
                actions.Children.Add(noButton);

                var yesButton = new XamlButton();
                yesButton.SetValue(XamlButton.ElementIdProperty, "Chatter-Notification-Yes");
                yesButton.SetValue(XamlButton.CommandProperty, Action("This.Yes"));
                yesButton.WidthRequest = Scale(60);
                yesButton.HeightRequest = Scale(30);
                // The Yes button is filled with BlueText and sets no border width, which is why
                // its label is white.
                yesButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "BlueText");
                yesButton.SetValue(Border.BorderRadiusProperty, Scale(8));
                yesButton.SetDynamicResource(Border.BorderColorProperty, "BlueText");
                // The same 10-unit right margin as the No button also leaves a gap after Yes at
                // the row's end.
                yesButton.Margin = ScaleThickness(new Thickness(0, 0, 10, 0));

                var yesLabel = new Label();
                yesLabel.TextColor = Color.White;
                yesLabel.Text = Localize("Yes");
                yesLabel.HorizontalTextAlignment = TextAlignment.Center;
                yesLabel.VerticalTextAlignment = TextAlignment.Center;
                yesLabel.FontSize = Scale(10);
                yesLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
                yesButton.Children.Add(yesLabel);
                actions.Children.Add(yesButton);

                grid.Children.Add(actions);
                // The grid is the border's only child, so the border's radius and margin frame the
                // whole entry.
                border.Children.Add(grid);
                return border;
            }

            private static double Scale(double value)
            {
                var extension = new ScaleExtension();
                extension.Value = value;
                // Casting to IMarkupExtension<double> selects the typed ProvideValue, and null is
                // passed as the service provider.
                return ((IMarkupExtension<double>)extension).ProvideValue(null);
            }

            private static Thickness ScaleThickness(Thickness value)
            {
                var extension = new ScaleThicknessExtension();
                extension.Value = value;
                // Scales a whole Thickness through its own extension rather than scaling each side
                // with Scale.
                return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
            }

            private static BindingBase Element(ElementExtension extension)
            {
                // Unlike the other helpers, this one receives an already configured extension,
                // because callers set different combinations of Tag, Path, Id and Converter.
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }

            private static ICommand Action(string id)
            {
                var extension = new ActionExtension();
                extension.Id = id;
                // The id is a string such as "This.No", resolved to a command by ActionExtension.
                return ((IMarkupExtension<ICommand>)extension).ProvideValue(null);
            }

            private static string Localize(string id)
            {
                var extension = new LocalizeExtension();
                // ToUpper is set together with Id before evaluation, so every button caption goes
                // through the same ToUpper setting.
                extension.ToUpper = true;
                extension.Id = id;
                return ((IMarkupExtension<string>)extension).ProvideValue(null);
            }
        }
    }
}
