/*
 * Builds, in code, the list cell for one exercise: a bordered card with a complexity icon, an
 * upper-cased title, a description and a row of six workout-gain icons, each with a value label.
 * LoadDataTemplate assembles the cell and calls AddGain once per gain column. Resources such as
 * colours and converters come from FindResource. Sizes and margins pass through the Scale helpers,
 * which run the project's markup extensions directly instead of from XAML.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		public BizTeamDetailsListFragment()
		{
			// Runs the generated XAML setup first, then InitializeList.
			this.InitializeComponent();
			InitializeList();
		}

		/// <summary>
		/// Each call creates a new ViewCell whose root grid holds a border, which holds a vertical
		/// stack of header grid, separator line and gains grid. Every binding is relative to the
		/// cell's binding context.
		/// </summary>
		internal object LoadDataTemplate()
		{
			// The header is three rows by three columns: an icon column of 33, a star column for
			// text and a 110 column. The third row is a fixed 35 high.
			var header = new Grid { ColumnSpacing = 0d, RowSpacing = 0d };
			header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			header.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(35d) });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(33d) });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			header.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(110d) });

			var complexityIcon = new WelneRel.Forms.Xaml.Image
			{
				HorizontalOptions = LayoutOptions.Start,
				HeightRequest = Scale(25d),
				WidthRequest = Scale(25d)
			};
			// With no row or column set, the icon sits in row 0, column 0.
			complexityIcon.SetBinding(Image.SourceProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
			{
				Path = "Value",
				Tag = "ExerciseComplexityIcon",
				Id = "This.Complexity"
			}));
			header.Children.Add(complexityIcon);

			var title = new Label
			{
				TextColor = (Color)FindResource("Gray"),
				FontSize = Scale(16d)
			};
			// The title and description both bind to Path "Id". They differ only in ToUpper versus
			// Tag "Description".
			title.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
			{
				Path = "Id",
				ToUpper = true
			}));
			Grid.SetColumn(title, 1);
			title.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Italic);
			header.Children.Add(title);

			var description = new Label
			{
				TextColor = (Color)FindResource("Gray"),
				FontSize = Scale(12d),
				Margin = new Thickness(0)
			};
			description.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
			{
				Path = "Id",
				Tag = "Description"
			}));
			// The description sits in the last row and spans the text column and the 110 column.
			Grid.SetRow(description, 2);
			Grid.SetColumn(description, 1);
			Grid.SetColumnSpan(description, 2);
			header.Children.Add(description);

			var separator = new BoxView
			{
				HeightRequest = 1d,
				BackgroundColor = (Color)FindResource("Opacity20"),
				Margin = ScaleThickness(new Thickness(15, 5, 15, 10))
			};

			var gains = new Grid
			{
				RowSpacing = 0d,
				ColumnSpacing = 0d,
				HorizontalOptions = LayoutOptions.Center,
				Margin = ScaleThickness(new Thickness(5, 0, 0, 0))
			};
			gains.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(35d) });
			gains.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// Six equal columns of 53 scaled units, one for each AddGain call below.
			for (int column = 0; column < 6; column++)
				gains.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(53d) });

			// Arguments are column, icon file, unscaled icon size, binding Id and converter key.
			// Coordination uses a 25 icon and Strength uses "perHourCompact", while the others use
			// 30 and "perHourCompactShowOperators".
			AddGain(gains, 0, "ReactionTime.png", 30d, "This.WorkoutGains.ReactionTime", "perHourCompactShowOperators");
			AddGain(gains, 1, "Balance.png", 30d, "This.WorkoutGains.Balance", "perHourCompactShowOperators");
			AddGain(gains, 2, "Speed.png", 30d, "This.WorkoutGains.Speed", "perHourCompactShowOperators");
			AddGain(gains, 3, "Coordination.png", 25d, "This.WorkoutGains.Coordination", "perHourCompactShowOperators");
			AddGain(gains, 4, "Strength.png", 30d, "This.WorkoutGains.Strength", "perHourCompact");
			AddGain(gains, 5, "Agility.png", 30d, "This.WorkoutGains.Agility", "perHourCompactShowOperators");

			var stack = new StackLayout { Spacing = 0d };
			stack.Children.Add(header);
			stack.Children.Add(separator);
			stack.Children.Add(gains);

			var border = new WelneRel.Forms.Xaml.Border
			{
				BorderColor = (Color)FindResource("Opacity20"),
				BackgroundColor = Color.White
			};
			border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(4d));
			border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8d));
			border.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(12, 12, 12, 8)));
			border.Children.Add(stack);

			var root = new Grid { Padding = ScaleThickness(new Thickness(15, 5)) };
			root.Children.Add(border);

			return new ViewCell { View = root };
		}

		/// <summary>
		/// Places a tinted icon in row 0 and a bold value label in row 1 of the given column. Both
		/// bindings on the label use the same gainId.
		/// </summary>
		private void AddGain(Grid grid, int column, string icon, double iconSize, string gainId, string textConverterKey)
		{
			var image = new WelneRel.Forms.Xaml.TintedImage
			{
				TintColor = (Color)FindResource("Gray"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = Scale(iconSize),
				WidthRequest = Scale(iconSize)
			};
			image.SetValue(Image.SourceProperty, ImageSource.FromFile(icon));
			Grid.SetRow(image, 0);
			Grid.SetColumn(image, column);
			grid.Children.Add(image);

			var value = new Label
			{
				FontSize = Scale(12d),
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = (Color)FindResource("Gray")
			};
			value.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
			// Visibility goes through the converter stored under "notEquals" with parameter "0",
			// and the text goes through the converter named by textConverterKey. A missing key
			// throws from FindResource while the cell is being built.
			value.SetBinding(VisualElement.IsVisibleProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
			{
				Path = "Value",
				Converter = (IValueConverter)FindResource("notEquals"),
				ConverterParameter = "0",
				Id = gainId
			}));
			value.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
			{
				Path = "Value",
				Converter = (IValueConverter)FindResource(textConverterKey),
				Id = gainId
			}));
			Grid.SetRow(value, 1);
			Grid.SetColumn(value, column);
			grid.Children.Add(value);
		}

		/// <summary>
		/// Walks from this view up the Parent chain and returns the first match in any
		/// VisualElement's Resources, then tries Application.Current.Resources. Before the view is
		/// parented, only its own and the application's dictionaries are searched. The callers'
		/// casts throw InvalidCastException if the value found has another type.
		/// </summary>
		private object FindResource(string key)
		{
			object value;
			for (Element element = this; element != null; element = element.Parent)
			{
				var visualElement = element as VisualElement;
				if (visualElement != null && visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out value))
					return value;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new KeyNotFoundException(string.Format("Resource '{0}' not found.", key));
		}

		private static BindingBase Bind(WelneRel.Forms.Xaml.ElementExtension extension)
		{
			// ProvideValue gets a null service provider, so this works only when the extension
			// needs none.
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
		}

		private static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThickness(Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = value }).ProvideValue(null);
		}

		private static GridLength ScaleGridLength(double value)
		{
			// The raw number becomes an absolute GridLength before scaling, so
			// ScaleGridLength(35d) passes a 35-unit absolute length to the extension.
			return ((IMarkupExtension<GridLength>)new WelneRel.Forms.Xaml.ScaleGridLengthExtension { Value = new GridLength(value) }).ProvideValue(null);
		}
	}
}
