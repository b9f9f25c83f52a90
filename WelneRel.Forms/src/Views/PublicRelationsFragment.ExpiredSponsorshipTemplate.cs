/*
 * Builds in code the view for an expired sponsorship: a four-row, three-column grid holding an
 * icon, a heading, a description, a separator line, a footer and a close button. Sizes, margins
 * and font sizes go through the scaling helpers, text goes through the localization helper, and
 * colors are looked up by key in the application resources. Each markup extension is created
 * directly and asked for its value with a null service provider.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : MaskedContentView
	{
		private sealed partial class SponsorshipExpiredTemplate
		{
			/// <summary>
			/// Each call builds a new grid and child tree, returned as object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				Grid grid = new Grid
				{
					ColumnSpacing = 0.0,
					RowSpacing = 0.0,
					Padding = ScaleThickness(new Thickness(25, 15, 25, 0))
				};
				// Rows are a 20-unit title strip, a stretching description row, a 1-unit separator
				// and a 50-unit footer. Columns are 55 for the icon, a flexible text column and 45
				// for the close button.
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleLength(20) });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleLength(1) });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleLength(50) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleLength(55) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleLength(45) });

				WelneRel.Forms.Xaml.Image icon = new WelneRel.Forms.Xaml.Image();
				// Spanning two rows lets the icon sit in column 0 beside both the title and the
				// description.
				Grid.SetRowSpan(icon, 2);
				ElementExtension iconSource = new ElementExtension
				{
					Path = "Value",
					Tag = "Icon",
					Id = "This.SponsorshipId"
				};
				// The image source is a binding from the element extension, not a fixed file, so
				// it shows whatever that binding resolves to.
				icon.SetBinding(Xamarin.Forms.Image.SourceProperty, ((IMarkupExtension<BindingBase>)iconSource).ProvideValue(null));
				icon.HorizontalOptions = LayoutOptions.Start;
				icon.VerticalOptions = LayoutOptions.Start;
				grid.Children.Add(icon);

				Label title = new Label();
				Grid.SetColumn(title, 1);
				// The title and footer use the same id in upper case with no tag. The description
				// adds the "Description" tag and keeps its case.
				title.Text = Localize("ContractExpired", null, true);
				title.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, FontType.Italic);
				title.FontSize = Scale(14.0);
				title.TextColor = GetColor("DarkPurple");
				title.Margin = ScaleThickness(new Thickness(10, 0, 0, 0));
				grid.Children.Add(title);

				Label description = new Label();
				Grid.SetRow(description, 1);
				Grid.SetColumn(description, 1);
				// Spanning columns 1 and 2 lets the description run under the close-button column
				// too.
				Grid.SetColumnSpan(description, 2);
				description.Margin = ScaleThickness(new Thickness(10, 0, 0, 15));
				description.TextColor = GetColor("DarkGrayText");
				description.FontSize = Scale(11.0);
				description.Text = Localize("ContractExpired", "Description", false);
				grid.Children.Add(description);

				BoxView separator = new BoxView();
				Grid.SetRow(separator, 2);
				Grid.SetColumnSpan(separator, 3);
				separator.HeightRequest = Scale(1.0);
				separator.BackgroundColor = GetColor("Opacity10");
				grid.Children.Add(separator);

				Label footer = new Label();
				Grid.SetRow(footer, 3);
				// The footer spans columns 0 and 1 and is aligned to the end, so its text ends
				// beside the close button in column 2.
				Grid.SetColumnSpan(footer, 2);
				footer.HorizontalTextAlignment = TextAlignment.End;
				footer.VerticalTextAlignment = TextAlignment.Center;
				footer.Text = Localize("ContractExpired", null, true);
				footer.TextColor = GetColor("DarkGrayText");
				footer.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, FontType.Bold);
				footer.FontSize = Scale(8.0);
				grid.Children.Add(footer);

				WelneRel.Forms.Xaml.Button closeButton = new WelneRel.Forms.Xaml.Button();
				Grid.SetRow(closeButton, 3);
				Grid.SetColumn(closeButton, 2);
				ActionExtension acknowledge = new ActionExtension
				{
					Id = "Player.System.PR.Sponsorship.Acknowledge"
				};
				// Tapping the button runs the command supplied by the acknowledge action
				// extension.
				closeButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)acknowledge).ProvideValue(null));
				// Scaled padding of 10 on every side gives the small close icon a larger tap area.
				closeButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(10, 10)));
				closeButton.HorizontalOptions = LayoutOptions.End;
				closeButton.VerticalOptions = LayoutOptions.Center;
				closeButton.SetValue(WelneRel.Forms.Xaml.Button.PlaySoundProperty, SoundFile.Close);

				WelneRel.Forms.Xaml.Image closeIcon = new WelneRel.Forms.Xaml.Image();
				closeIcon.Source = "CloseIcon.png";
				closeButton.Children.Add(closeIcon);
				grid.Children.Add(closeButton);

				return grid;
			}

			static Thickness ScaleThickness(Thickness value)
			{
				ScaleThicknessExtension extension = new ScaleThicknessExtension { Value = value };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			static GridLength ScaleLength(double value)
			{
				ScaleGridLengthExtension extension = new ScaleGridLengthExtension { Value = new GridLength(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}

			static double Scale(double value)
			{
				ScaleExtension extension = new ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			static string Localize(string id, string tag, bool toUpper)
			{
				LocalizeExtension extension = new LocalizeExtension { Id = id };
				if (tag != null)
					extension.Tag = tag;
				// Tag and ToUpper are set only when asked for. Otherwise the extension keeps its
				// own defaults.
				if (toUpper)
					extension.ToUpper = true;
				return ((IMarkupExtension<string>)extension).ProvideValue(null);
			}

			static Color GetColor(string key)
			{
				// The direct cast throws if the resource under this key is not a Color.
				return (Color)Application.Current.Resources[key];
			}
		}
	}
}
