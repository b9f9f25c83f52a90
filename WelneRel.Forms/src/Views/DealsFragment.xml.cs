/*
 * Builds a list cell in code: a ViewCell whose view is a tappable Xaml.Button that wraps a white
 * Border around a three-column, two-row Grid of icon, text labels and arrow. LoadDataTemplate
 * creates every element first, gives them all one shared NameScope, and then sets each property,
 * many of them through markup extensions resolved by ProvideValue or StaticResource. Each
 * extension that needs context gets a service provider from CreateServiceProvider, which lists the
 * target element, then its ancestors up to the cell, then parentValues. The tree is linked
 * together only at the end, from the grid outward to the cell.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class DealsFragment
    {
        private sealed partial class HiredCellTemplate
        {
            /// <summary>
            /// Returns a new ViewCell on each call, with none of its elements shared with cells
            /// built by earlier calls; only parentValues is read from the instance.
            /// </summary>
            internal object LoadDataTemplate ()
            {
                // All elements exist before any property is set because the service providers
                // below need ancestor objects, which are passed explicitly; parent links are not
                // set until the final Children.Add and View assignments.
                var __root = new ViewCell ();
                var HiredFragmentGesture = new Xaml.Button ();
                var Border = new Xaml.Border ();
                var ContractLayout = new Grid ();
                var IconColumn = new ColumnDefinition ();
                var TextColumn = new ColumnDefinition ();
                var ArrowColumn = new ColumnDefinition ();
                var FirstRow = new RowDefinition ();
                var SecondRow = new RowDefinition ();
                var PlanetImage = new Xaml.Image ();
                var IconBinding = new Xaml.ElementExtension ();
                var TitleLabel = new Label ();
                var TitleBinding = new Xaml.ElementExtension ();
                var BizTeamLabel = new Label ();
                var SpecialtyBinding = new Xaml.ElementExtension ();
                var ExpiresInLabel = new Xaml.KerningLabel ();
                var ActiveBinding = new Xaml.ElementExtension ();
                var ExpiresInBinding = new Xaml.ElementExtension ();
                var ExpiredLabel = new Xaml.KerningLabel ();
                var InactiveBinding = new Xaml.ElementExtension ();
                var DisclosureArrow = new Xaml.TintedImage ();

                // The ElementExtension objects are not BindableObjects and are left out of the
                // loop; every listed element resolves names through this one scope.
                var nameScope = new NameScope ();
                foreach (var element in new BindableObject[] {
                    __root, HiredFragmentGesture, Border, ContractLayout,
                    IconColumn, TextColumn, ArrowColumn, FirstRow, SecondRow,
                    PlanetImage, TitleLabel, BizTeamLabel,
                    ExpiresInLabel, ExpiredLabel, DisclosureArrow })
                {
                    NameScope.SetNameScope (element, nameScope);
                }

                // Extensions given a null service provider get no target or scope information, so
                // their value must depend only on the literal passed in.
                HiredFragmentGesture.Margin = ProvideValue<Thickness> (new Xaml.ScaleThicknessExtension { Value = new Thickness (15, 0, 15, 7) }, null);
                HiredFragmentGesture.SetValue (Xaml.Button.ElementIdProperty, "Deals-Contacts-Hired");
                HiredFragmentGesture.SetValue (Xaml.Button.FadedOpacityProperty, 1d);
                HiredFragmentGesture.BackgroundColor = Color.Transparent;

                // The navigation command is built first and stored in action.Command, and
                // action.Id is set, before the action itself is asked for the button's command on
                // the next step; reordering would let the action provide its value without them.
                var navigate = new Xaml.NavigateExtension {
                    Mode = Xaml.NavigationMode.Fragment,
                    Type = typeof (BizTeamPositionFragment),
                    Operation = Xaml.NavigationOperation.Forward
                };
                var action = new Xaml.ActionExtension ();
                // The target property here is the Command property read by reflection from
                // Xaml.AsyncCommand, while the target object listed first is the ActionExtension.
                action.Command = ProvideValue<ICommand> (navigate, CreateServiceProvider (nameScope, typeof (Xaml.AsyncCommand).GetRuntimeProperty ("Command"), action, HiredFragmentGesture, __root));
                action.Id = "This.CreateList";
                HiredFragmentGesture.SetValue (Xaml.Button.CommandProperty, ProvideValue<ICommand> (action, CreateServiceProvider (nameScope, Xaml.Button.CommandProperty, HiredFragmentGesture, __root)));
                HiredFragmentGesture.SetValue (Xaml.Button.PlaySoundProperty, Xaml.SoundFile.BigButton);

                Border.SetValue (Xaml.Border.BorderRadiusProperty, ProvideValue<double> (new Xaml.ScaleExtension { Value = 8 }, null));
                Border.SetValue (Xaml.Border.BorderWidthProperty, ProvideValue<double> (new Xaml.ScaleExtension { Value = 3 }, null));
                // The key is looked up with a chain of Border, button and root cell, followed by
                // parentValues; the explicit cast throws if the key resolves to something that is
                // not a Color.
                Border.BorderColor = (Color)StaticResource ("ChatterContactActiveBorder", CreateServiceProvider (nameScope, Xaml.Border.BorderColorProperty, Border, HiredFragmentGesture, __root));
                Border.BackgroundColor = Color.White;

                ContractLayout.RowSpacing = 0;
                ContractLayout.ColumnSpacing = 0;
                // Columns run icon (from 70), text (star, taking the rest) and arrow (from 45);
                // the two rows keep default heights.
                IconColumn.Width = ProvideValue<GridLength> (new Xaml.ScaleGridLengthExtension { Value = new GridLength (70) }, null);
                ContractLayout.ColumnDefinitions.Add (IconColumn);
                TextColumn.Width = GridLength.Star;
                ContractLayout.ColumnDefinitions.Add (TextColumn);
                ArrowColumn.Width = ProvideValue<GridLength> (new Xaml.ScaleGridLengthExtension { Value = new GridLength (45) }, null);
                ContractLayout.ColumnDefinitions.Add (ArrowColumn);
                ContractLayout.RowDefinitions.Add (FirstRow);
                ContractLayout.RowDefinitions.Add (SecondRow);

                // The icon spans both rows of column 0 and sits at the end of its column, next to
                // the text.
                Grid.SetRowSpan (PlanetImage, 2);
                IconBinding.Path = "Value";
                IconBinding.Tag = "Icon";
                IconBinding.Id = "This.Current";
                // Unlike TitleBinding, this binding also carries the Tag "Icon"; both use path
                // "Value" and Id "This.Current".
                PlanetImage.SetBinding (Image.SourceProperty, ProvideValue<BindingBase> (IconBinding, CreateServiceProvider (nameScope, Image.SourceProperty, PlanetImage, ContractLayout, Border, HiredFragmentGesture, __root)));
                PlanetImage.WidthRequest = ProvideValue<double> (new Xaml.ScaleExtension { Value = 53 }, null);
                PlanetImage.HorizontalOptions = LayoutOptions.End;
                PlanetImage.VerticalOptions = LayoutOptions.Center;
                ContractLayout.Children.Add (PlanetImage);

                Grid.SetColumn (TitleLabel, 1);
                TitleLabel.Margin = ProvideValue<Thickness> (new Xaml.ScaleThicknessExtension { Value = new Thickness (10, 0, 0, 0) }, null);
                TitleBinding.Path = "Value";
                TitleBinding.Id = "This.Current";
                TitleLabel.SetBinding (Label.TextProperty, ProvideValue<BindingBase> (TitleBinding, CreateServiceProvider (nameScope, Label.TextProperty, TitleLabel, ContractLayout, Border, HiredFragmentGesture, __root)));
                // The title is aligned to the bottom of row 0 and the labels in row 1 to the top,
                // so the text lines meet at the row boundary.
                TitleLabel.VerticalTextAlignment = TextAlignment.End;
                TitleLabel.TextColor = (Color)StaticResource ("DealsBizTeamText", CreateServiceProvider (nameScope, Label.TextColorProperty, TitleLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                TitleLabel.FontSize = ProvideValue<double> (new Xaml.ScaleExtension { Value = 16 }, null);
                TitleLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                ContractLayout.Children.Add (TitleLabel);

                Grid.SetColumn (BizTeamLabel, 1);
                Grid.SetRow (BizTeamLabel, 1);
                BizTeamLabel.Margin = ProvideValue<Thickness> (new Xaml.ScaleThicknessExtension { Value = new Thickness (10, 0, 0, 0) }, null);
                SpecialtyBinding.Path = "Value";
                SpecialtyBinding.Tag = "Specialty";
                SpecialtyBinding.Id = "This.Current";
                BizTeamLabel.SetBinding (Label.TextProperty, ProvideValue<BindingBase> (SpecialtyBinding, CreateServiceProvider (nameScope, Label.TextProperty, BizTeamLabel, ContractLayout, Border, HiredFragmentGesture, __root)));
                BizTeamLabel.VerticalTextAlignment = TextAlignment.Start;
                BizTeamLabel.TextColor = (Color)StaticResource ("DarkGrayText", CreateServiceProvider (nameScope, Label.TextColorProperty, BizTeamLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                BizTeamLabel.FontSize = ProvideValue<double> (new Xaml.ScaleExtension { Value = 12 }, null);
                // BizTeamLabel, ExpiresInLabel and ExpiredLabel all occupy row 1 of column 1 and
                // overlap; only this label is shifted down with TranslationY.
                BizTeamLabel.TranslationY = ProvideValue<double> (new Xaml.ScaleExtension { Value = 12 }, null);
                ContractLayout.Children.Add (BizTeamLabel);

                // Read once and reused as the target property whenever a converter resource is
                // looked up for a binding.
                var converterProperty = typeof (Xaml.BindingExtension).GetRuntimeProperty ("Converter");

                Grid.SetColumn (ExpiresInLabel, 1);
                Grid.SetRow (ExpiresInLabel, 1);
                ExpiresInLabel.SetValue (Xaml.KerningLabel.KerningProperty, 1d);
                ExpiresInLabel.Margin = ProvideValue<Thickness> (new Xaml.ScaleThicknessExtension { Value = new Thickness (10, 0, 0, 0) }, null);
                // This binding and InactiveBinding share path, Id and the parameter "Active",
                // differing only in the converter key, "equals" against "notEquals", which decides
                // which of the two overlapping status labels is visible.
                ActiveBinding.Path = "Value";
                ActiveBinding.Converter = (IValueConverter)StaticResource ("equals", CreateServiceProvider (nameScope, converterProperty, ActiveBinding, ExpiresInLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                ActiveBinding.ConverterParameter = "Active";
                ActiveBinding.Id = "This.ContractStatus.Value";
                ExpiresInLabel.SetBinding (VisualElement.IsVisibleProperty, ProvideValue<BindingBase> (ActiveBinding, CreateServiceProvider (nameScope, VisualElement.IsVisibleProperty, ExpiresInLabel, ContractLayout, Border, HiredFragmentGesture, __root)));
                // Text comes from TimeRemaining passed through the "time" converter, then
                // formatted with the upper-cased localized "Expires" string as StringFormat.
                ExpiresInBinding.Path = "TimeRemaining";
                ExpiresInBinding.Converter = (IValueConverter)StaticResource ("time", CreateServiceProvider (nameScope, converterProperty, ExpiresInBinding, ExpiresInLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                ExpiresInBinding.StringFormat = ProvideValue<string> (new Xaml.LocalizeExtension { ToUpper = true, Id = "Expires" }, null);
                ExpiresInBinding.Id = "This.ExpiresIn.Value";
                ExpiresInLabel.SetBinding (Label.TextProperty, ProvideValue<BindingBase> (ExpiresInBinding, CreateServiceProvider (nameScope, Label.TextProperty, ExpiresInLabel, ContractLayout, Border, HiredFragmentGesture, __root)));
                ExpiresInLabel.VerticalTextAlignment = TextAlignment.Start;
                ExpiresInLabel.TextColor = (Color)StaticResource ("DarkGrayText", CreateServiceProvider (nameScope, Label.TextColorProperty, ExpiresInLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                ExpiresInLabel.FontSize = ProvideValue<double> (new Xaml.ScaleExtension { Value = 10 }, null);
                ExpiresInLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                ContractLayout.Children.Add (ExpiresInLabel);

                Grid.SetColumn (ExpiredLabel, 1);
                Grid.SetRow (ExpiredLabel, 1);
                ExpiredLabel.SetValue (Xaml.KerningLabel.KerningProperty, 1d);
                ExpiredLabel.Margin = ProvideValue<Thickness> (new Xaml.ScaleThicknessExtension { Value = new Thickness (10, 0, 0, 0) }, null);
                InactiveBinding.Path = "Value";
                InactiveBinding.Converter = (IValueConverter)StaticResource ("notEquals", CreateServiceProvider (nameScope, converterProperty, InactiveBinding, ExpiredLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                InactiveBinding.ConverterParameter = "Active";
                InactiveBinding.Id = "This.ContractStatus.Value";
                ExpiredLabel.SetBinding (VisualElement.IsVisibleProperty, ProvideValue<BindingBase> (InactiveBinding, CreateServiceProvider (nameScope, VisualElement.IsVisibleProperty, ExpiredLabel, ContractLayout, Border, HiredFragmentGesture, __root)));
                // Unlike ExpiresInLabel, this text is fixed once from a localized string rather
                // than bound.
                ExpiredLabel.Text = ProvideValue<string> (new Xaml.LocalizeExtension { ToUpper = true, Id = "ContractExpiredCanReplace" }, null);
                ExpiredLabel.VerticalTextAlignment = TextAlignment.Start;
                ExpiredLabel.TextColor = (Color)StaticResource ("RedText", CreateServiceProvider (nameScope, Label.TextColorProperty, ExpiredLabel, ContractLayout, Border, HiredFragmentGesture, __root));
                ExpiredLabel.FontSize = ProvideValue<double> (new Xaml.ScaleExtension { Value = 9 }, null);
                ExpiredLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
                ContractLayout.Children.Add (ExpiredLabel);

                // The arrow spans both rows of column 2 and is added last, so it is drawn above
                // earlier grid children.
                Grid.SetRowSpan (DisclosureArrow, 2);
                Grid.SetColumn (DisclosureArrow, 2);
                DisclosureArrow.Source = ImageSource.FromFile ("RightWhiteArrow.png");
                DisclosureArrow.TintColor = (Color)StaticResource ("DarkGrayText", CreateServiceProvider (nameScope, Xaml.TintedImage.TintColorProperty, DisclosureArrow, ContractLayout, Border, HiredFragmentGesture, __root));
                ContractLayout.Children.Add (DisclosureArrow);

                // Linking proceeds from the inside out: grid into Border, Border into button,
                // button as the cell's View.
                Border.Children.Add (ContractLayout);
                HiredFragmentGesture.Children.Add (Border);
                __root.View = HiredFragmentGesture;
                return __root;
            }

            /// <summary>
            /// Example: with 5 targets and 3 parentValues, chain has 8 entries, targets at 0 to 4
            /// in the order given and parentValues at 5 to 7; callers list the target object first,
            /// then its ancestors up to __root.
            /// </summary>
            private IServiceProvider CreateServiceProvider (INameScope nameScope, object targetProperty, params object[] targets)
            {
                var chain = new object[targets.Length + parentValues.Length];
                Array.Copy (targets, 0, chain, 0, targets.Length);
                Array.Copy (parentValues, 0, chain, targets.Length, parentValues.Length);

                var provider = new XamlServiceProvider ();
                provider.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (chain, targetProperty));
                // Registers the scope provider under the interface named "INameScopeProvider" that
                // NameScopeProvider implements, found by name through reflection.
                provider.Add (typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                return provider;
            }

            /// <summary>
            /// Calls the typed ProvideValue directly, so the result needs no cast.
            /// </summary>
            private static T ProvideValue<T> (IMarkupExtension<T> extension, IServiceProvider serviceProvider)
            {
                return extension.ProvideValue (serviceProvider);
            }

            /// <summary>
            /// Goes through the untyped IMarkupExtension interface and returns object, so callers
            /// cast to the type they expect.
            /// </summary>
            private static object StaticResource (string key, IServiceProvider serviceProvider)
            {
                return ((IMarkupExtension)new StaticResourceExtension { Key = key }).ProvideValue (serviceProvider);
            }
        }
    }
}
