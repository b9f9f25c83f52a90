/*
 * Builds, in code, the item template for a team-details list: each item is a ViewCell holding a
 * two-column, two-row grid. A rounded border lies behind an icon-and-gain stack on the left and a
 * title and description on the right. Sizes pass through Scale, colors through FindColor, and
 * bound values through Bind. Bind hands each ElementExtension the target property together with
 * the target and its ancestors.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Core.Viewmodel.Scripts;
using WelneRel.Forms.Xaml;


namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		DataTemplate LoadDataTemplate()
		{
			// The factory runs once per created cell, so every item gets its own views and
			// bindings.
			return new DataTemplate(() =>
			{
				var cell = new ViewCell();
				var grid = new Grid
				{
					Padding = Scale(new Thickness(15,5)),
					HeightRequest = Scale(180d),
					RowSpacing = 0,
					ColumnSpacing = 0,
					VerticalOptions = LayoutOptions.Center,
					ColumnDefinitions = {
						new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
						new ColumnDefinition{ Width = new GridLength(3, GridUnitType.Star) }
					},
					RowDefinitions = {
						new RowDefinition{ Height = new GridLength(1, GridUnitType.Star)},
						new RowDefinition{ Height = new GridLength(2, GridUnitType.Star)}
					}
				};

				var border = new Border{
					BorderRadius = Scale(8.0),
					BorderWidth = Scale(4.0),
					BorderColor = FindColor("Opacity20"),
					BackgroundColor = Color.White,
				};
				// Spanning both rows and columns and being added first puts the border under every
				// later child.
				Grid.SetColumnSpan(border, 2);
				Grid.SetRowSpan(border, 2);
				grid.Children.Add(border);

				var stack = new StackLayout{
					Spacing = 2.0d,
					VerticalOptions = LayoutOptions.Center,
				};
				// The stack keeps the default column 0 but spans both rows, vertically centred by
				// its own options.
				Grid.SetRowSpan(stack, 2);

				var image = new TintedImage{
					TintColor = FindColor("Gray"),
					VerticalOptions = LayoutOptions.EndAndExpand,
				};
				// The elements after the property run from the target outward: image, then stack,
				// grid and cell.
				image.SetBinding(Image.SourceProperty, Bind(new ElementExtension{Tag = "Icon", Id = "This.Id"}, Image.SourceProperty, image, stack, grid, cell));
				stack.Children.Add(image);

				var gainLabel = new MultiLabel{
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Start,
					TextColor = FindColor("Gray"),
					FontSize = Scale(16d),
				};
				gainLabel.SetBinding(MultiLabel.Value1Property, Bind(new ElementExtension{Path = "Value", Id = "This.BaseTreatmentGain"}, MultiLabel.Value1Property, gainLabel, stack, grid, cell));
				gainLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				stack.Children.Add(gainLabel);
				grid.Children.Add(stack);

				// Value2, Value4 and Value5 are fixed here, and Value5 is localized and
				// upper-cased once when the cell is built. Value1 and Value3 are bound below.
				var titleLabel = new MultiLabel{
					VerticalTextAlignment = TextAlignment.End,
					Value2= " - ",
					Value4= " ",
					Value5= ((IMarkupExtension<string>)new LocalizeExtension{ToUpper = true, Id = "Treatments"}).ProvideValue(null),
					TextColor = FindColor("Gray"),
					FontSize = Scale(16d),
				};
				Grid.SetColumn(titleLabel, 1);
				// The ancestor list skips the stack because the title sits directly in the grid.
				titleLabel.SetBinding(MultiLabel.Value1Property, Bind(new ElementExtension{ToUpper = true, Id = "This.Id"}, MultiLabel.Value1Property, titleLabel, grid, cell));
				titleLabel.SetBinding(MultiLabel.Value3Property, Bind(new ElementExtension{Path = "Value", Id = "This.TreatmentAmount"}, MultiLabel.Value3Property, titleLabel, grid, cell));
				titleLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				grid.Children.Add(titleLabel);

				var descriptionLabel = new Label{
					Margin = Scale(new Thickness(1,0)),
					TextColor = FindColor("Gray"),
					FontSize = Scale(14.0d),
				};
				Grid.SetRow(descriptionLabel, 1);
				Grid.SetColumn(descriptionLabel, 1);
				descriptionLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension{
						Tag = "Description",
						Id = "This.Id"
					}, Label.TextProperty, descriptionLabel, grid, cell));
				grid.Children.Add(descriptionLabel);

				cell.View = grid;
				return cell;
			});
		}

		/// <summary>
		/// The extension is called with a null service provider, so it must work without services.
		/// </summary>
		static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension{ Value = value }).ProvideValue(null);
		}

		static Thickness Scale(Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension{ Value = value }).ProvideValue(null);
		}

		/// <summary>
		/// Registers the target chain as IProvideValueTarget, the service a XAML loader would
		/// normally supply, before asking the extension for its binding.
		/// </summary>
		static BindingBase Bind(ElementExtension extension, BindableProperty property, params object[] targetAndParents)
		{
			var services = new XamlServiceProvider();
			services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targetAndParents, property));
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(services);
		}

		/// <summary>
		/// Walks from this view up through Parent links and returns the first matching resource on
		/// any VisualElement. Otherwise it falls back to the application resources, whose indexer
		/// throws when the key is absent. A non-Color value makes the cast throw.
		/// </summary>
		Color FindColor(string key)
		{
			object value;
			Element element = this;
			while (element != null)
			{
				var visual = element as VisualElement;
				if (visual != null && visual.Resources != null && visual.Resources.TryGetValue(key, out value))
					return (Color)value;
				element = element.Parent;
			}
			return (Color)Application.Current.Resources[key];
		}
	}
}
