/*
 * Builds the visual tree for an upgrading row in code: a horizontal stack holding a bold title, a
 * stopwatch icon, a label bound to TimeRemaining, and an image button that opens SpeedUpPopup.
 * Markup extensions are run directly through ProvideValue. Each call that needs context gets a
 * service provider from CreateServiceProvider, which carries the target property, a parent chain
 * and the shared name scope. WithParents builds that chain from the element itself, then its
 * ancestors in this template, then parentValues.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Button = WelneRel.Forms.Xaml.Button;
using Color = Xamarin.Forms.Color;
using Image = WelneRel.Forms.Xaml.Image;
using Label = Xamarin.Forms.Label;
using NavigationMode = WelneRel.Forms.Xaml.NavigationMode;

namespace WelneRel.Forms.Views
{
    public partial class ClosetNormalView : Border
    {
        private sealed partial class UpgradingTemplate
        {
            internal object LoadDataTemplate()
            {
                // One name scope is shared by all six elements and passed to every service
                // provider, so names used by the extensions resolve within this template.
                var nameScope = new NameScope();
                var layout = new StackLayout();
                var titleLabel = new MultiLabel();
                var stopwatchIcon = new Image();
                var timeBinding = new ElementExtension();
                var timeLabel = new Label();
                var speedUpButton = new Button();
                var speedUpImage = new Image();

                // timeBinding is left out because it is an extension object, not a bindable
                // element.
                foreach (var element in new BindableObject[] { layout, titleLabel, stopwatchIcon, timeLabel, speedUpButton, speedUpImage })
                {
                    NameScope.SetNameScope(element, nameScope);
                }

                layout.Orientation = StackOrientation.Horizontal;
                layout.Margin = ScaleThickness(new Thickness(25, 10, 0, 6));

                // A null service provider is passed, so this localization resolves without any
                // parent or target context.
                var upgradingText = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Upgrading" }).ProvideValue(null);
                // The title is built from two value slots: the uppercased localized text and the
                // ": " separator.
                titleLabel.SetValue(MultiLabel.Value1Property, upgradingText);
                titleLabel.SetValue(MultiLabel.Value2Property, ": ");
                titleLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                titleLabel.SetValue(Label.FontSizeProperty, Scale(10));
                titleLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
                layout.Children.Add(titleLabel);

                stopwatchIcon.Source = "StopwatchIcon";
                layout.Children.Add(stopwatchIcon);

                timeBinding.Path = "TimeRemaining";
                // The "time" resource is searched through the parent chain given below, starting
                // with the nearest object, so the chain order decides which definition wins.
                var converterLookup = new Xamarin.Forms.Xaml.StaticResourceExtension { Key = "time" };
                // The converter must be assigned before the binding is produced at the next
                // ProvideValue call, because the binding is built from the extension's settings at
                // that moment.
                timeBinding.Converter = (IValueConverter)((IMarkupExtension)converterLookup).ProvideValue(
                    CreateServiceProvider(WithParents(parentValues, timeBinding, timeLabel, layout), typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope));
                timeBinding.Id = "This.GearUpgrading";
                // This provider targets Label.TextProperty, the property the resulting binding is
                // then attached to.
                var textBinding = ((IMarkupExtension<BindingBase>)timeBinding).ProvideValue(
                    CreateServiceProvider(WithParents(parentValues, timeLabel, layout), Label.TextProperty, nameScope));
                timeLabel.SetBinding(Label.TextProperty, textBinding);
                timeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
                timeLabel.FontSize = Scale(10);
                timeLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(timeLabel);

                // The resulting command navigates forward by opening SpeedUpPopup as a popup, with
                // Element set to the same "This.GearUpgrading" value as the time binding's Id.
                var speedUpNavigation = new NavigateExtension
                {
                    Mode = NavigationMode.Popup,
                    Type = typeof(SpeedUpPopup),
                    Element = "This.GearUpgrading",
                    Operation = NavigationOperation.Forward
                };
                var speedUpCommand = ((IMarkupExtension<ICommand>)speedUpNavigation).ProvideValue(
                    CreateServiceProvider(WithParents(parentValues, speedUpButton, layout), Button.CommandProperty, nameScope));
                speedUpButton.SetValue(Button.CommandProperty, speedUpCommand);
                speedUpButton.BackgroundColor = Color.Transparent;
                speedUpButton.HeightRequest = Scale(30);
                speedUpButton.WidthRequest = Scale(36);
                Grid.SetColumn(speedUpButton, 2);
                speedUpButton.VerticalOptions = LayoutOptions.Center;
                speedUpButton.HorizontalOptions = LayoutOptions.Center;
                speedUpButton.Margin = ScaleThickness(new Thickness(25, 0, 0, 0));

                speedUpImage.Source = "SpeedUps.png";
                // The image is nested inside the button, so the button has no text of its own.
                speedUpButton.Children.Add(speedUpImage);
                layout.Children.Add(speedUpButton);

                return layout;
            }

            /// <summary>
            /// Scaling is done by ScaleExtension with no service provider, so the result depends
            /// only on the given value.
            /// </summary>
            private static double Scale(double value)
            {
                return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
            }

            private static Thickness ScaleThickness(Thickness value)
            {
                return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
            }

            /// <summary>
            /// Local elements come first and inherited parents after. For example, elements (a, b)
            /// with three parents give [a, b, p0, p1, p2]. parents must not be null, because its
            /// Length is read.
            /// </summary>
            private static object[] WithParents(object[] parents, params object[] elements)
            {
                var result = new object[elements.Length + parents.Length];
                Array.Copy(elements, 0, result, 0, elements.Length);
                Array.Copy(parents, 0, result, elements.Length, parents.Length);
                return result;
            }

            /// <summary>
            /// Registers exactly two services: the value target, holding the parent chain and the
            /// target property, and a name scope provider. The INameScopeProvider interface type is
            /// found by name through reflection on NameScopeProvider.
            /// </summary>
            private static IServiceProvider CreateServiceProvider(object[] parents, object targetProperty, INameScope nameScope)
            {
                var provider = new XamlServiceProvider();
                provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
                provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                return provider;
            }
        }

        private sealed partial class ViewTemplate
        {
            /// <summary>
            /// These are the objects above this template, appended after the local elements in
            /// every parent chain that WithParents builds.
            /// </summary>
            internal object[] parentValues;
            internal ClosetNormalView root;
        }
    }
}
