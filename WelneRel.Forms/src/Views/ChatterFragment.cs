/*
 * Builds, in code, the visual tree for one chatter item: a rounded white border holding a grid
 * with an icon, a name label, an id label, a relative-time label and a delete button.
 * LoadDataTemplate creates every element and wires its bindings and static resources by calling
 * markup extensions directly through ProvideBinding and ProvideResource. Both of these go through
 * CreateServiceProvider, which gives each extension the shared name scope and a chain of target
 * objects: the element first, then its ancestors, then parentValues. Sizes and margins pass
 * through Scale and ScaleThickness before they are assigned.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;


namespace WelneRel.Forms.Views
{
    public partial class ChatterFragment : Grid
    {
        private sealed partial class ChatterTemplate
        {
            /// <summary>
            /// Returns the border as the root of the item; nothing here attaches it to a parent, so
            /// the caller places it.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var border = new Border();
                var layout = new Grid();
                var icon = new Xamarin.Forms.Image();
                var nameLabel = new Label();
                var idLabel = new Label();
                var timeLabel = new Label();
                var deleteButton = new AnimatedButton();
                var deleteIcon = new Image();

                // The scope is attached to the border before any extension runs, because every
                // ProvideBinding and ProvideResource call passes it on, and "_border" and
                // "_delete" can be found only through it.
                var nameScope = new NameScope();
                NameScope.SetNameScope(border, nameScope);
                ((INameScope)nameScope).RegisterName("_border", border);
                ((INameScope)nameScope).RegisterName("_delete", deleteButton);

                // Thickness(20, 2) means 20 on the left and right and 2 on the top and bottom,
                // before scaling.
                border.Margin = ScaleThickness(new Thickness(20, 2));
                border.BackgroundColor = Color.White;
                border.BorderColor = (Color)ProvideResource("ProgressBarBorderPurple", nameScope, Border.BorderColorProperty, border);
                border.SetValue(Border.BorderWidthProperty, Scale(3d));
                border.SetValue(Border.BorderRadiusProperty, Scale(8d));

                layout.Margin = ScaleThickness(new Thickness(10, 10));
                // Column 0 sizes to the icon and column 1 takes the remaining width; the three
                // auto rows hold the name, the id and the time, and the icon spans the first two
                // rows.
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var iconBinding = new ElementExtension { Path = "Value", Tag = "Icon", Id = "This.FromID" };
                // The target chain is icon, layout, border, innermost first, which matches the
                // nesting built below.
                icon.SetBinding(Xamarin.Forms.Image.SourceProperty,
                    ProvideBinding(iconBinding, nameScope, Xamarin.Forms.Image.SourceProperty, icon, layout, border));
                Grid.SetRowSpan(icon, 2);
                icon.VerticalOptions = LayoutOptions.Start;
                icon.HorizontalOptions = LayoutOptions.Center;
                icon.HeightRequest = Scale(70d);
                icon.WidthRequest = Scale(70d);
                layout.Children.Add(icon);

                var nameBinding = new ElementExtension { Path = "Value", Id = "This.FromID" };
                nameLabel.SetBinding(Label.TextProperty,
                    ProvideBinding(nameBinding, nameScope, Label.TextProperty, nameLabel, layout, border));
                nameLabel.FontSize = Scale(16d);
                Grid.SetColumn(nameLabel, 1);
                nameLabel.TextColor = (Color)ProvideResource("BlueText", nameScope, Label.TextColorProperty, nameLabel, layout, border);
                layout.Children.Add(nameLabel);

                var idBinding = new ElementExtension { Path = "Id" };
                idLabel.SetBinding(Label.TextProperty,
                    ProvideBinding(idBinding, nameScope, Label.TextProperty, idLabel, layout, border));
                idLabel.FontSize = Scale(16d);
                Grid.SetRow(idLabel, 1);
                Grid.SetColumn(idLabel, 1);
                idLabel.TextColor = (Color)ProvideResource("Gray", nameScope, Label.TextColorProperty, idLabel, layout, border);
                layout.Children.Add(idLabel);

                var timeBinding = new ElementExtension { Path = "Value" };
                // The converter is resolved with the binding extension itself as the target
                // object, and its Converter property is found by reflection, so it is set before
                // ProvideBinding turns the extension into a binding.
                timeBinding.Converter = (IValueConverter)ProvideResource("timeAgo", nameScope,
                    typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter"), timeBinding, timeLabel, layout, border);
                timeBinding.Id = "This.ReceivedTime";
                timeLabel.SetBinding(Label.TextProperty,
                    ProvideBinding(timeBinding, nameScope, Label.TextProperty, timeLabel, layout, border));
                timeLabel.FontSize = Scale(12d);
                Grid.SetRow(timeLabel, 2);
                Grid.SetColumn(timeLabel, 1);
                timeLabel.TextColor = (Color)ProvideResource("Gray", nameScope, Label.TextColorProperty, timeLabel, layout, border);
                timeLabel.VerticalOptions = LayoutOptions.Center;
                layout.Children.Add(timeLabel);

                // The button shares row 2, column 1 with the time label, and End alignment keeps
                // it at the right edge.
                Grid.SetRow(deleteButton, 2);
                Grid.SetColumn(deleteButton, 1);
                deleteButton.HorizontalOptions = LayoutOptions.End;
                deleteButton.VerticalOptions = LayoutOptions.FillAndExpand;
                deleteButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Chatter-Delete");
                // Clicks go to the OnDelete handler on root, so root must be set before this
                // method runs.
                deleteButton.Clicked += root.OnDelete;
                deleteButton.BackgroundColor = Color.Transparent;
                deleteButton.SetValue(AnimatedButton.ViewAnimationProperty, ButtonAnimationType.Delete);
                // The delete animation runs on the whole border, not only on the button.
                deleteButton.ViewToAnimate = border;

                deleteIcon.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("Delete.png"));
                deleteButton.Children.Add(deleteIcon);
                layout.Children.Add(deleteButton);

                border.Children.Add(layout);
                return border;
            }

            private static double Scale(double value)
            {
                // Calls the scale extension directly with no service provider.
                return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
            }

            private static Thickness ScaleThickness(Thickness value)
            {
                return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
            }

            private BindingBase ProvideBinding(ElementExtension extension, INameScope nameScope, object targetProperty, params object[] targets)
            {
                // Turns the extension into a BindingBase for the given property, using the context
                // that CreateServiceProvider builds.
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(nameScope, targetProperty, targets));
            }

            private object ProvideResource(string key, INameScope nameScope, object targetProperty, params object[] targets)
            {
                // Looks the key up through StaticResourceExtension; callers cast the result, so a
                // value of the wrong type throws at that cast.
                var resource = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)resource).ProvideValue(CreateServiceProvider(nameScope, targetProperty, targets));
            }

            private IServiceProvider CreateServiceProvider(INameScope nameScope, object targetProperty, object[] targets)
            {
                // Targets come first and parentValues follow. For example, the targets idLabel,
                // layout and border plus two parent values give five entries, with idLabel at
                // index 0.
                var values = new object[targets.Length + parentValues.Length];
                Array.Copy(targets, 0, values, 0, targets.Length);
                Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);

                var serviceProvider = new XamlServiceProvider();
                // The value target provider receives the whole chain and the property being set.
                serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, targetProperty));
                // The INameScopeProvider interface is looked up by name on NameScopeProvider so
                // that it can serve as the service key.
                serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                return serviceProvider;
            }
        }
    }
}
