/*
 * Builds, in code, the visual tree for one collectible row of the public relations fragment, and
 * wires its bindings and its command through the same markup extensions that XAML would use.
 * CollectItemTemplate keeps its owning fragment, so resource lookups and the particle view come
 * from that instance. LoadDataTemplate makes a bordered three-column grid holding an icon, an
 * upper-cased title, a caption and an animated collect button. Sizes pass through the scale
 * helpers, while bindings and the command get a ValueTarget naming the object and property being
 * set.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views {
	public partial class PublicRelationsFragment : MaskedContentView {
		sealed class CollectItemTemplate {
			readonly PublicRelationsFragment _owner;

			public CollectItemTemplate (PublicRelationsFragment owner)
			{
				_owner = owner;
			}

			/// <summary>
			/// Each call makes a new Border and new children, so every row gets its own controls.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var border = new Border ();
				border.BackgroundColor = (Color)FindResource ("WhiteOpacity10");
				border.BorderColor = (Color)FindResource ("WhiteOpacity20");
				border.SetValue (Border.BorderWidthProperty, Scale (2));
				border.SetValue (Border.BorderRadiusProperty, Scale (8));
				border.SetValue (Xamarin.Forms.Layout.PaddingProperty, ScaleThickness (new Thickness (10, 10)));
				border.SetValue (View.MarginProperty, ScaleThickness (new Thickness (20, 8, 20, 0)));
				border.SetValue (VisualElement.HeightRequestProperty, Scale (50));

				var grid = new Grid ();
				grid.RowSpacing = 0;
				grid.ColumnSpacing = 0;
				// Two equal rows let the icon and the button span both rows, with the title in row
				// 0 and the caption in row 1. Columns are a scaled 60 for the icon, a star column
				// for the text and a scaled 80 for the button.
				grid.RowDefinitions.Add (new RowDefinition ());
				grid.RowDefinitions.Add (new RowDefinition ());
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (60)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (80)) });

				var icon = new Image ();
				var iconBinding = new ElementExtension { Path = "Id", Tag = "Icon" };
				// The ValueTarget tells the extension which image and which property it is
				// binding. Both the icon and the title bind Id: the icon through Tag "Icon", the
				// title with ToUpper.
				icon.SetBinding (Image.SourceProperty, ((IMarkupExtension<BindingBase>)iconBinding).ProvideValue (new ValueTarget (icon, Image.SourceProperty)));
				icon.SetValue (Grid.RowSpanProperty, 2);
				icon.VerticalOptions = LayoutOptions.Center;
				icon.HorizontalOptions = LayoutOptions.End;
				grid.Children.Add (icon);

				var title = new Label ();
				var titleBinding = new ElementExtension { Path = "Id", ToUpper = true };
				title.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>)titleBinding).ProvideValue (new ValueTarget (title, Label.TextProperty)));
				title.SetValue (Grid.ColumnProperty, 1);
				title.FontSize = Scale (14);
				title.SetValue (Fonts.FontTypeProperty, new FontType? (FontType.Italic));
				title.HorizontalTextAlignment = TextAlignment.Start;
				title.Margin = ScaleThickness (new Thickness (10, 7, 0, 0));
				title.VerticalTextAlignment = TextAlignment.End;
				grid.Children.Add (title);

				var caption = new Label ();
				caption.Text = Localize ("Complete");
				caption.SetValue (Grid.RowProperty, 1);
				caption.SetValue (Grid.ColumnProperty, 1);
				caption.FontSize = Scale (10);
				caption.SetValue (Fonts.FontTypeProperty, new FontType? (FontType.Black));
				caption.Margin = ScaleThickness (new Thickness (10, 0, 0, 0));
				grid.Children.Add (caption);

				var collect = new AnimatedButton ();
				collect.SetValue (Button.ElementIdProperty, "PR-Collect");
				collect.SetValue (Button.ArrowRotateProperty, -90d);
				collect.SetValue (Grid.ColumnProperty, 2);
				collect.SetValue (Grid.RowSpanProperty, 2);
				collect.Style = (Style)FindResource ("collectButton");
				collect.SetValue (Border.BorderRadiusProperty, Scale (8));
				collect.HeightRequest = Scale (38);
				collect.WidthRequest = Scale (68);
				collect.VerticalOptions = LayoutOptions.Center;
				collect.HorizontalOptions = LayoutOptions.Center;
				var collectAction = new ActionExtension { Id = "This.Collect" };
				// The command comes from the ActionExtension with Id "This.Collect", given the
				// button and its Command property as the target.
				collect.SetValue (Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)collectAction).ProvideValue (new ValueTarget (collect, Button.CommandProperty)));
				collect.SetValue (Button.TextProperty, Localize ("Collect"));
				collect.SetValue (Button.FontSizeProperty, Scale (12));
				// The particle view is looked up by name on the owning fragment each time a row is
				// built.
				collect.ParticleView = _owner.FindByName<ParticleView> ("_particleView");
				collect.SetValue (AnimatedButton.FastCollectProperty, true);
				grid.Children.Add (collect);

				border.Children.Add (grid);
				return border;
			}

			/// <summary>
			/// The owner's own resources win over application-wide ones. A null owner dictionary
			/// falls straight through to Application.Current.Resources, whose indexer handles a key
			/// that is absent from both.
			/// </summary>
			object FindResource (string key)
			{
				object value;
				if (_owner.Resources != null && _owner.Resources.TryGetValue (key, out value))
					return value;
				return Application.Current.Resources [key];
			}

			/// <summary>
			/// The scale helpers pass null as the service provider, unlike the binding and command
			/// calls, which pass a ValueTarget.
			/// </summary>
			static double Scale (double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue (null);
			}

			static Thickness ScaleThickness (Thickness value)
			{
				return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue (null);
			}

			static GridLength ScaleGridLength (GridLength value)
			{
				return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue (null);
			}

			/// <summary>
			/// Text is always requested upper-cased, so both the caption and the button label come
			/// out in capitals.
			/// </summary>
			static string Localize (string id)
			{
				return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue (null);
			}
		}

		/// <summary>
		/// A minimal service provider: it answers only requests for IProvideValueTarget, returning
		/// itself, and gives null for any other service type.
		/// </summary>
		sealed class ValueTarget : IServiceProvider, IProvideValueTarget {
			public ValueTarget (object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; private set; }

			public object TargetProperty { get; private set; }

			public object GetService (Type serviceType)
			{
				return serviceType == typeof (IProvideValueTarget) ? this : null;
			}
		}
	}
}
