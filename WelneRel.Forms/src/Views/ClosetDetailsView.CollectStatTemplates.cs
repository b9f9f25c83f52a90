/*
 * Builds in code the visual trees for two item templates of ClosetDetailsView. One is a horizontal
 * row with an upper-cased "upgrade: complete" caption and a collect button. The other is a list
 * cell showing a stat icon and a dotted line that pairs the stat's id with its value. Sizes,
 * margins and font sizes pass through ScaleExtension or ScaleThicknessExtension, and captions
 * through LocalizeExtension with ToUpper set. Extensions that look things up get a provider from
 * CreateTemplateServiceProvider, given the new element, then its containers, then parentValues.
 * Each LoadDataTemplate call builds and returns a new tree.
 */
using WelneRel.Core.ViewModels;
using System;
using System.Linq;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class ClosetDetailsView : WelneRel.Forms.Xaml.Border
    {
        /// <summary>
        /// Registers only an IProvideValueTarget service, built from the object chain and the
        /// property being set. Callers pass the chain innermost first: the element being assigned,
        /// its containers, then the template's parentValues.
        /// </summary>
        private static IServiceProvider CreateTemplateServiceProvider(object[] objectAndParents, object targetProperty)
        {
            var serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, targetProperty));
            return serviceProvider;
        }

        private sealed partial class CollectTemplate
        {
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();
                layout.Orientation = StackOrientation.Horizontal;
                // Thickness order is left, top, right, bottom, so this row gets 25 units of left
                // inset, 10 above and 6 below before scaling. Like the other scale and localize
                // calls, this one receives a null provider, unlike the style, command and binding
                // lookups.
                layout.Margin = ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness(25, 10, 0, 6) }).ProvideValue(null);
                layout.Spacing = 0;

                var upgradeLabel = new WelneRel.Forms.Xaml.MultiLabel();
                upgradeLabel.SetValue(WelneRel.Forms.Xaml.MultiLabel.Value1Property, ((IMarkupExtension<string>)new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Upgrade" }).ProvideValue(null));
                // The second value holds the ": " separator, so the row reads as the localized
                // upgrade word, a colon, then the complete label that follows.
                upgradeLabel.SetValue(WelneRel.Forms.Xaml.MultiLabel.Value2Property, ": ");
                upgradeLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
                upgradeLabel.SetValue(Label.FontSizeProperty, ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 10 }).ProvideValue(null));
                upgradeLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                layout.Children.Add(upgradeLabel);

                // A plain Label is used here, with Text and FontSize assigned directly, yet it
                // gets the same bold font type, scaled size 10 and centring as the MultiLabel
                // before it.
                var completeLabel = new Label();
                completeLabel.Text = ((IMarkupExtension<string>)new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Complete" }).ProvideValue(null);
                completeLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
                completeLabel.FontSize = ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 10 }).ProvideValue(null);
                completeLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(completeLabel);

                var collectButton = new WelneRel.Forms.Xaml.AnimatedButton();
                // The chain is built once, starting with the button and its StackLayout and
                // followed by parentValues. Both the style lookup and the command lookup below
                // reuse it.
                var buttonParents = new object[] { collectButton, layout }.Concat(parentValues).ToArray();
                // The style comes from the "collectButton" resource key, found through the object
                // chain in the provider, and the result is cast to Style.
                collectButton.Style = (Style)((IMarkupExtension)new StaticResourceExtension { Key = "collectButton" }).ProvideValue(CreateTemplateServiceProvider(buttonParents, VisualElement.StyleProperty));
                collectButton.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 8 }).ProvideValue(null));
                collectButton.HeightRequest = ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 31 }).ProvideValue(null);
                collectButton.WidthRequest = ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 72 }).ProvideValue(null);
                collectButton.VerticalOptions = LayoutOptions.Center;
                collectButton.HorizontalOptions = LayoutOptions.Center;
                collectButton.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, ((IMarkupExtension<string>)new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Collect" }).ProvideValue(null));
                collectButton.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 12 }).ProvideValue(null));
                // The command comes from ActionExtension with the id "This.Collect". It is
                // resolved against the button chain with CommandProperty as the target.
                collectButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)new WelneRel.Forms.Xaml.ActionExtension { Id = "This.Collect" }).ProvideValue(CreateTemplateServiceProvider(buttonParents, WelneRel.Forms.Xaml.Button.CommandProperty)));
                // A left margin of 25 scaled units keeps the button apart from the caption labels.
                collectButton.Margin = ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness(25, 0, 0, 0) }).ProvideValue(null);
                layout.Children.Add(collectButton);

                return layout;
            }
        }

        private sealed class StatTemplate
        {
            /// <summary>
            /// This chain of outer objects is appended after the cell in every provider the stat
            /// template builds.
            /// </summary>
            internal object[] parentValues;
            internal ClosetDetailsView root;

            internal object LoadDataTemplate()
            {
                // The row is wrapped in a ViewCell. The cell is also placed in each element's
                // chain, between the layout and parentValues.
                var cell = new ViewCell();
                var layout = new StackLayout();
                layout.Orientation = StackOrientation.Horizontal;
                layout.Spacing = 0;

                var icon = new WelneRel.Forms.Xaml.Image();
                var iconParents = new object[] { icon, layout, cell }.Concat(parentValues).ToArray();
                // The image source is a binding on the item's Id, tagged "Icon". The untagged Id
                // binding on the dotted line below supplies that line's left text.
                icon.SetBinding(Image.SourceProperty, ((IMarkupExtension<BindingBase>)new WelneRel.Forms.Xaml.ElementExtension { Path = "Id", Tag = "Icon" }).ProvideValue(CreateTemplateServiceProvider(iconParents, Image.SourceProperty)));
                icon.VerticalOptions = LayoutOptions.Center;
                icon.HorizontalOptions = LayoutOptions.Center;
                icon.HeightRequest = ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 20 }).ProvideValue(null);
                icon.WidthRequest = ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = 20 }).ProvideValue(null);
                // A right margin of 2 units sits between the fixed 20×20 icon and the dotted line.
                icon.Margin = ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 2, 0) }).ProvideValue(null);
                layout.Children.Add(icon);

                var line = new WelneRel.Forms.Xaml.DottedLine();
                var lineParents = new object[] { line, layout, cell }.Concat(parentValues).ToArray();
                // The left text is bound to Id and the right text to Value, and both bindings
                // share the same lineParents chain.
                line.SetBinding(WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, ((IMarkupExtension<BindingBase>)new WelneRel.Forms.Xaml.ElementExtension { Path = "Id" }).ProvideValue(CreateTemplateServiceProvider(lineParents, WelneRel.Forms.Xaml.DottedLine.LeftTextProperty)));
                line.SetBinding(WelneRel.Forms.Xaml.DottedLine.RightTextProperty, ((IMarkupExtension<BindingBase>)new WelneRel.Forms.Xaml.ElementExtension { Path = "Value" }).ProvideValue(CreateTemplateServiceProvider(lineParents, WelneRel.Forms.Xaml.DottedLine.RightTextProperty)));
                // FillAndExpand lets the dotted line take all the width the icon leaves, and the
                // 10-unit right margin below keeps it clear of the cell edge.
                line.HorizontalOptions = LayoutOptions.FillAndExpand;
                line.VerticalOptions = LayoutOptions.Center;
                line.Margin = ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 10, 0) }).ProvideValue(null);
                layout.Children.Add(line);

                cell.View = layout;
                return cell;
            }
        }
    }
}
