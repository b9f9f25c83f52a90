using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The parts the backpack's item rows share: the framed three-column row with the item's
	/// picture, name and description, and the scaled sizes and element bindings it is made of.
	/// </summary>
	internal static class BackpackRows
	{
		public static Image Icon()
		{
			var image = new Image();
			Bind(image, Xamarin.Forms.Image.SourceProperty, new ElementExtension { Tag = "Icon", Path = "Id" });
			return image;
		}

		/// <summary>
		/// The caption of the use button; it shows when the item's group Id compares to "Boxes"
		/// through the named converter (equals for Open, notEquals for Use).
		/// </summary>
		public static Label ActionLabel(string id, string converter)
		{
			var label = new Label
			{
				TextColor = Color.White,
				Text = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Scale(14)
			};
			Bind(label, VisualElement.IsVisibleProperty, new ElementExtension { Path = "Id", Converter = (IValueConverter)Application.Current.Resources[converter], ConverterParameter = "Boxes", Id = "Parent" });
			label.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			return label;
		}

		public static View Row(View image, View action)
		{
			var name = new Label { LineBreakMode = LineBreakMode.TailTruncation, FontSize = Scale(10) };
			Bind(name, Label.TextProperty, new ElementExtension { Path = "Id", ToUpper = true });
			name.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

			var description = new Label { LineBreakMode = LineBreakMode.WordWrap, FontSize = Scale(12), TextColor = (Color)Application.Current.Resources["YellowGradient"] };
			Bind(description, Label.TextProperty, new ElementExtension { Path = "Id", Tag = "Description" });

			var info = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = Scale(5), Children = { name, description } };
			Grid.SetColumn(info, 1);
			Grid.SetColumn(action, 2);

			var grid = new Grid
			{
				ColumnSpacing = 0,
				RowSpacing = 0,
				Padding = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(5, 10, 5, 20) }).ProvideValue(null),
				RowDefinitions = { new RowDefinition { Height = new GridLength(Scale(68)) } },
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(Scale(75)) },
					new ColumnDefinition(),
					new ColumnDefinition { Width = new GridLength(Scale(75)) }
				},
				Children = { image, info, action }
			};

			var border = new Border
			{
				Margin = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(15, 0, 15, 8) }).ProvideValue(null),
				BackgroundColor = (Color)Application.Current.Resources["WhiteOpacity10"],
				BorderColor = (Color)Application.Current.Resources["WhiteOpacity20"],
				Children = { grid }
			};
			border.SetValue(Border.BorderRadiusProperty, Scale(5));
			border.SetValue(Border.BorderWidthProperty, Scale(4));
			return border;
		}

		public static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		/// <summary>
		/// Binds the target's property to the element the extension names relative to the
		/// target's binding context (the row's item), following that context as it changes.
		/// </summary>
		public static void Bind(BindableObject target, BindableProperty property, ElementExtension extension)
		{
			target.SetBinding(property, ((IMarkupExtension<BindingBase>)extension).ProvideValue(new XamarinXamlServiceProvider(target, property)));
		}
	}
}
