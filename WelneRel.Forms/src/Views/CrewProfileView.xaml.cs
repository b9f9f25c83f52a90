/*
 * Builds in code the ViewCell for one crew member row: a rounded, bordered card holding a
 * three-row, three-column grid with an avatar, a role icon and name, an online or last-online
 * status line, a fame count and a right arrow. LoadDataTemplate composes the whole tree, and the
 * static helpers at the end only unwrap markup extensions. They call ProvideValue with a null
 * service provider for every scaled size, margin and grid length and for every binding. Colours
 * come either from dynamic resources, which follow later resource changes, or from
 * Application.Current.Resources, read once while the row is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views {

	public partial class CrewProfileView : MaskedContentView {

		private sealed partial class MemberRowTemplate {

			/// <summary>
			/// Each call builds a fresh, unshared tree of views and returns it wrapped in a
			/// ViewCell.
			/// </summary>
			internal object LoadDataTemplate() {
				var avatar = new AvatarIconView {
					WidthRequest = Scaled(85d),
					HeightRequest = Scaled(85d),
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start,
					TranslationY = Scaled(2d)
				};
				// Spanning all three rows keeps the avatar in column 0 from top to bottom; the
				// column is 90 scaled units wide for an 85-unit avatar.
				Grid.SetRowSpan(avatar, 3);
				avatar.SetBinding(AvatarIconView.AvatarProperty, Bind(new ElementExtension { Path = "Value", Id = "This.Avatar" }));
				avatar.SetBinding(AvatarIconView.LevelProperty, Bind(new ElementExtension { Path = "Value", Id = "This.Level" }));

				var roleIcon = new TintedImage {
					WidthRequest = Scaled(10d)
				};
				roleIcon.SetDynamicResource(TintedImage.TintColorProperty, "ProfileText");
				// The Tag value is passed through to ElementExtension along with the id, and the
				// binding result becomes the image source.
				roleIcon.SetBinding(Image.SourceProperty, Bind(new ElementExtension { Path = "Value", Tag = "CrewRolesIcon", Id = "This.RoleId" }));

				var nameLabel = new Label {
					FontSize = Scaled(14d)
				};
				nameLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension { Path = "Value", Id = "This.Name" }));
				nameLabel.SetDynamicResource(Label.TextColorProperty, "ProfileText");

				var nameRow = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Margin = ScaledThickness(10, 0, 0, 0),
					VerticalOptions = LayoutOptions.End,
					Spacing = Scaled(3d),
					Children = {
						roleIcon,
						nameLabel
					}
				};
				Grid.SetColumn(nameRow, 1);

				// Colours here are fixed when the row is built, so unlike the SetDynamicResource
				// calls they do not follow later resource changes.
				var onlineDot = new Border {
					WidthRequest = Scaled(14d),
					HeightRequest = Scaled(14d),
					Scale = 0.7,
					StartColor = (Color)Resource("OnlineDotStart"),
					EndColor = (Color)Resource("OnlineDotEnd")
				};
				// A radius of 7 on a 14-by-14 border makes a circle; Scale 0.7 shrinks only its
				// rendering, to about 9.8 scaled units, not its layout size.
				onlineDot.SetValue(Border.BorderRadiusProperty, Scaled(7d));
				onlineDot.SetValue(Border.BorderWidthProperty, 0d);
				// The dot and label bindings all read This.OnlineStatus with parameter "1". The
				// online dot and label use the equals converter and the offline dot and
				// last-online label use notEquals, so which of each pair shows depends on how
				// OnlineStatus compares with 1.
				onlineDot.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension { Path = "Value", Converter = (IValueConverter)Resource("equals"), ConverterParameter = "1", Id = "This.OnlineStatus" }));

				var offlineDot = new Border {
					WidthRequest = Scaled(14d),
					HeightRequest = Scaled(14d),
					BackgroundColor = (Color)Resource("Opacity20"),
					Scale = 0.7
				};
				offlineDot.SetValue(Border.BorderRadiusProperty, Scaled(7d));
				offlineDot.SetValue(Border.BorderWidthProperty, 0d);
				offlineDot.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension { Path = "Value", Converter = (IValueConverter)Resource("notEquals"), ConverterParameter = "1", Id = "This.OnlineStatus" }));

				// The localized text is resolved and uppercased once here, at build time, instead
				// of being bound.
				var onlineLabel = new Label {
					Text = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Online" }).ProvideValue(null),
					FontSize = Scaled(9d),
					TranslationY = Scaled(1d)
				};
				onlineLabel.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension { Path = "Value", Converter = (IValueConverter)Resource("equals"), ConverterParameter = "1", Id = "This.OnlineStatus" }));
				onlineLabel.SetDynamicResource(Label.TextColorProperty, "ProfileText");
				onlineLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

				var lastOnlineLabel = new Label {
					FontSize = Scaled(9d),
					TranslationY = Scaled(1d)
				};
				lastOnlineLabel.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension { Path = "Value", Converter = (IValueConverter)Resource("notEquals"), ConverterParameter = "1", Id = "This.OnlineStatus" }));
				// ToUpper is set on the extension, so the bound last-online text is uppercased as
				// well.
				lastOnlineLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension { Path = "Value", ToUpper = true, Id = "This.LastOnline" }));
				lastOnlineLabel.SetDynamicResource(Label.TextColorProperty, "ProfileText");
				lastOnlineLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

				var statusRow = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Margin = ScaledThickness(8, 0, 0, 0),
					VerticalOptions = LayoutOptions.Start,
					Spacing = Scaled(2d),
					Children = {
						onlineDot,
						offlineDot,
						onlineLabel,
						lastOnlineLabel
					}
				};
				Grid.SetColumn(statusRow, 1);
				Grid.SetRow(statusRow, 1);

				var fameLabel = new Label {
					FontSize = Scaled(12d)
				};
				fameLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension { Path = "Value", Converter = (IValueConverter)Resource("number"), Id = "This.Fame" }));
				fameLabel.SetDynamicResource(Label.TextColorProperty, "ProfileText");
				fameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);

				var fameRow = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Margin = ScaledThickness(10, 10, 0, 0),
					VerticalOptions = LayoutOptions.Start,
					Spacing = Scaled(3d),
					Children = {
						new Image {
							Source = "Fame.png",
							WidthRequest = Scaled(12d),
							HorizontalOptions = LayoutOptions.End,
							VerticalOptions = LayoutOptions.Center
						},
						fameLabel
					}
				};
				Grid.SetColumn(fameRow, 1);
				Grid.SetRow(fameRow, 2);

				var arrow = new TintedImage {
					Source = "RightWhiteArrow",
					HorizontalOptions = LayoutOptions.Center,
					Margin = ScaledThickness(0, 0, 10, 0)
				};
				Grid.SetColumn(arrow, 2);
				Grid.SetRowSpan(arrow, 3);
				arrow.SetDynamicResource(TintedImage.TintColorProperty, "ProfileText");

				// Rows are 35, 16 and 40 scaled units tall: name row, status row and fame row.
				// Columns are a fixed 90 for the avatar, a star column for the text and a fixed 35
				// for the arrow.
				var grid = new Grid {
					RowSpacing = 0d,
					ColumnSpacing = 0d,
					VerticalOptions = LayoutOptions.Center,
					Padding = ScaledThickness(5, 0, 8, 8),
					RowDefinitions = {
						new RowDefinition {
							Height = ScaledGridLength(35)
						},
						new RowDefinition {
							Height = ScaledGridLength(16)
						},
						new RowDefinition {
							Height = ScaledGridLength(40)
						}
					},
					ColumnDefinitions = {
						new ColumnDefinition {
							Width = ScaledGridLength(90)
						},
						new ColumnDefinition {
							Width = new GridLength(1, GridUnitType.Star)
						},
						new ColumnDefinition {
							Width = ScaledGridLength(35)
						}
					}
				};
				// Each child gets its row and column from the attached Grid values set above; with
				// none set a view goes to row 0, column 0.
				grid.Children.Add(avatar);
				grid.Children.Add(nameRow);
				grid.Children.Add(statusRow);
				grid.Children.Add(fameRow);
				grid.Children.Add(arrow);

				// The 25-unit side margins inset the card from the cell edges, and the background
				// and border colours are dynamic resources.
				var border = new Border {
					Margin = ScaledThickness(25, 3, 25, 5)
				};
				border.SetDynamicResource(VisualElement.BackgroundColorProperty, "ProfileItemBackground");
				border.SetDynamicResource(Border.BorderColorProperty, "ProfileItemBorder");
				border.SetValue(Border.BorderRadiusProperty, Scaled(6d));
				border.SetValue(Border.BorderWidthProperty, Scaled(3d));
				border.Children.Add(grid);

				return new ViewCell {
					View = border
				};
			}

			/// <summary>
			/// Scaled, ScaledThickness and ScaledGridLength each wrap a raw value in its scale
			/// extension and return ProvideValue(null), so those extensions must work without a
			/// service provider.
			/// </summary>
			private static double Scaled(double value) {
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
			}

			private static Thickness ScaledThickness(double left, double top, double right, double bottom) {
				return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(left, top, right, bottom) }).ProvideValue(null);
			}

			private static GridLength ScaledGridLength(double value) {
				return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(value) }).ProvideValue(null);
			}

			private static BindingBase Bind(ElementExtension extension) {
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
			}

			/// <summary>
			/// Reads the application resource dictionary directly; a missing key or a value of
			/// another type fails at build time, at the cast in the caller.
			/// </summary>
			private static object Resource(string key) {
				return Application.Current.Resources[key];
			}
		}
	}
}
