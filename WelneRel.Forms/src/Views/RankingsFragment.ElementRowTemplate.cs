/*
 * Builds in code the list row shown for each ranking entry: a ViewCell holding a bordered
 * three-column grid with an avatar, a stack of text and an arrow. Colors and converters come from
 * FindResource, and every binding is made by running a markup extension through Bind with no
 * service provider. Elements come in pairs bound through the "equals" and "notEquals" converters
 * against the parameter "Me", so the row's Id decides whether the Player.* or the This.* values
 * are shown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
namespace WelneRel.Forms.Views
{
	public partial class RankingsFragment : MaskedContentView
	{
		/// <summary>
		/// Returns the cell typed as object, so callers get a ViewCell only through a cast.
		/// </summary>
		object LoadDataTemplate ()
		{
			var border = new Border ();
			border.Margin = ScaleThickness (new Thickness (15, 0, 15, 8));
			border.SetValue (Border.BorderWidthProperty, Scale (3));
			border.SetValue (Border.BorderRadiusProperty, Scale (8));
			// The direct cast throws InvalidCastException if the resource found under this key is
			// not a Color.
			border.BackgroundColor = (Color)FindResource ("Opacity30");
			border.BorderColor = (Color)FindResource ("WhiteOpacity10");

			var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
			// Column widths are 95, star and 100 before scaling; the middle column takes whatever
			// width is left.
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (95)) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (100)) });

			// Neither avatar calls Grid.SetColumn, so both stay in the default column 0 and
			// overlap there; their visibility bindings decide which one shows.
			grid.Children.Add (CreateAvatar ((IValueConverter)FindResource ("equals"), "Player.Properties.Avatar", "Player.Properties.Level"));
			grid.Children.Add (CreateAvatar ((IValueConverter)FindResource ("notEquals"), "This.Properties.Avatar", "This.Properties.Level"));

			var info = new StackLayout { Spacing = 0, Margin = ScaleThickness (new Thickness (0, 18, 0, 0)) };
			Grid.SetColumn (info, 1);

			var metricLabel = new KerningLabel ();
			metricLabel.SetValue (KerningLabel.KerningProperty, 0.5);
			// The indexer path "[metric]" reads an indexed value from the row's binding context,
			// and ToUpper is set on the extension.
			metricLabel.SetBinding (Label.TextProperty, Bind (new WelneRel.Forms.Xaml.BindingExtension { ToUpper = true, Path = "[metric]" }));
			metricLabel.SetValue (Fonts.FontTypeProperty, FontType.Black);
			metricLabel.FontSize = Scale (10);
			metricLabel.TextColor = Color.White;
			info.Children.Add (metricLabel);

			var nameRow = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Spacing = Scale (5),
				Margin = ScaleThickness (new Thickness (0, 5, 0, 0)),
			};

			var badgeIcon = new WelneRel.Forms.Xaml.Image ();
			// Unlike the other visibility bindings, this one passes no ConverterParameter to the
			// "notEquals" converter.
			badgeIcon.SetBinding (VisualElement.IsVisibleProperty, Bind (new ElementExtension {
				Path = "Value",
				Converter = (IValueConverter)FindResource ("notEquals"),
				Id = "This.Properties.MyCrew.BadgeId",
			}));
			badgeIcon.SetBinding (Xamarin.Forms.Image.SourceProperty, Bind (new ElementExtension { Path = "Value", Tag = "Icon", Id = "This.Properties.MyCrew.BadgeId" }));
			badgeIcon.WidthRequest = Scale (10);
			badgeIcon.HeightRequest = Scale (10);
			badgeIcon.HorizontalOptions = LayoutOptions.Center;
			badgeIcon.VerticalOptions = LayoutOptions.Center;
			nameRow.Children.Add (badgeIcon);

			var nameLabel = new Label ();
			nameLabel.SetBinding (Label.TextProperty, Bind (new ElementExtension { Path = "Value", Id = "This.Properties.Name" }));
			// Shows this row's own name, while the next label shows the player's name under the
			// opposite "Me" test.
			nameLabel.SetBinding (VisualElement.IsVisibleProperty, Bind (new ElementExtension {
				Path = "Id",
				Converter = (IValueConverter)FindResource ("notEquals"),
				ConverterParameter = "Me",
			}));
			nameLabel.FontSize = Scale (14);
			nameRow.Children.Add (nameLabel);

			var playerNameLabel = new Label ();
			playerNameLabel.SetBinding (Label.TextProperty, Bind (new ElementExtension { Path = "Value", Id = "Player.Properties.Name" }));
			playerNameLabel.SetBinding (VisualElement.IsVisibleProperty, Bind (new ElementExtension {
				Path = "Id",
				Converter = (IValueConverter)FindResource ("equals"),
				ConverterParameter = "Me",
			}));
			playerNameLabel.FontSize = Scale (14);
			nameRow.Children.Add (playerNameLabel);

			info.Children.Add (nameRow);

			var fameLabel = new Label ();
			fameLabel.SetBinding (Label.TextProperty, Bind (new ElementExtension { Path = "Value", Id = "This.Properties.Fame" }));
			fameLabel.SetValue (Fonts.FontTypeProperty, FontType.Italic);
			fameLabel.FontSize = Scale (14);
			fameLabel.Margin = ScaleThickness (new Thickness (8, 0, 0, 0));
			info.Children.Add (fameLabel);

			grid.Children.Add (info);

			var arrow = new WelneRel.Forms.Xaml.Image ();
			arrow.Source = ImageSource.FromFile ("RightWhiteArrow.png");
			Grid.SetColumn (arrow, 2);
			arrow.HorizontalOptions = LayoutOptions.End;
			arrow.TranslationX = Scale (-20);
			// The arrow is pushed 20 units left (before scaling) from the right end of the
			// 100-wide third column.
			grid.Children.Add (arrow);

			border.Children.Add (grid);

			var cell = new ViewCell ();
			cell.View = border;
			return cell;
		}

		/// <summary>
		/// Shared by both avatars, which differ only in the visibility converter and in the element
		/// Ids that feed the avatar and level.
		/// </summary>
		static AvatarIconView CreateAvatar (IValueConverter visibilityConverter, string avatarId, string levelId)
		{
			var avatar = new AvatarIconView ();
			avatar.SetBinding (VisualElement.IsVisibleProperty, Bind (new ElementExtension {
				Path = "Id",
				Converter = visibilityConverter,
				ConverterParameter = "Me",
			}));
			avatar.WidthRequest = Scale (75);
			avatar.HeightRequest = Scale (75);
			avatar.VerticalOptions = LayoutOptions.Start;
			avatar.Margin = ScaleThickness (new Thickness (0, 5, 0, 0));
			avatar.HorizontalOptions = LayoutOptions.Center;
			avatar.TranslationY = Scale (2);
			avatar.SetBinding (AvatarIconView.AvatarProperty, Bind (new ElementExtension { Path = "Value", Id = avatarId }));
			avatar.SetBinding (AvatarIconView.LevelProperty, Bind (new ElementExtension { Path = "Value", Id = levelId }));
			avatar.DarkLayout = true;
			return avatar;
		}

		/// <summary>
		/// Looks in this view's own Resources first, guarding against a null dictionary, and
		/// otherwise reads the application-wide dictionary by indexer.
		/// </summary>
		object FindResource (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return value;
			return Application.Current.Resources [key];
		}

		static GridLength ScaleGridLength (GridLength value)
		{
			// ProvideValue is given null, so the extension must work without an IServiceProvider.
			IMarkupExtension<GridLength> extension = new ScaleGridLengthExtension { Value = value };
			return extension.ProvideValue (null);
		}

		static BindingBase Bind (IMarkupExtension<BindingBase> extension)
		{
			// Calls ProvideValue on the extension directly so that binding extensions written for
			// XAML can be reused from code.
			return extension.ProvideValue (null);
		}
	}
}
