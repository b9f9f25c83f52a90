/*
 * Builds the per-row item template for a list of speed-ups as a data template that creates a new
 * view cell for each item. Each cell is a bordered three-column grid: an icon on the left, a
 * heading and description in the middle, and a use button holding a juice icon and cost on the
 * right. Text and image bindings come from ElementExtension objects turned into bindings in code
 * through ElementBinding. All cells send button clicks to the same handler on this view.
 */
using WelneRel.Core;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views {
	public partial class SpeedUpView : StackLayout {
		private DataTemplate CreateItemTemplate () {
			// The factory lambda runs once per cell, so every row gets its own set of controls.
			return new DataTemplate (() => {
				Grid _grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
				_grid.Padding = ScaleThickness (new Thickness (5, 20));
				_grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (75, GridUnitType.Absolute)) });
				// The star column takes whatever width is left after the two fixed side columns.
				_grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				_grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (75, GridUnitType.Absolute)) });

				Border _border = new Border {
					Margin = ScaleThickness (new Thickness (15, 0, 15, 8))
				};
				_border.SetValue (Border.BorderRadiusProperty, Scale (5));
				_border.SetValue (Border.BorderWidthProperty, Scale (4));
				// Dynamic resources keep these colours tied to their keys, so replacing the
				// resource updates cells that already exist.
				_border.SetDynamicResource (VisualElement.BackgroundColorProperty, "SpeedUpBox");
				_border.SetDynamicResource (Border.BorderColorProperty, "SpeedUpBoxBorder");

				TintedImage _image = new TintedImage ();
				_image.SetDynamicResource (TintedImage.TintColorProperty, "SpeedUpImageColor");
				_image.SetBinding (TintedImage.SourceProperty, ElementBinding (new ElementExtension {
					Path = "Id", Tag = "Icon"
				}));

				// No column is set for the image, so it stays in column 0.
				_grid.Children.Add (_image);

				StackLayout _stack = new StackLayout {
					VerticalOptions = LayoutOptions.Center, Spacing = Scale (5)
				};
				Grid.SetColumn (_stack, 1);

				Label _heading = new Label { 
					FontSize = Scale (10)
				};
				_heading.SetBinding (Label.TextProperty, ElementBinding (new ElementExtension { Path = "Id", ToUpper = true }));
				_heading.SetDynamicResource (Label.TextColorProperty, "SpeedUpText");
				_heading.SetValue (Fonts.FontTypeProperty, FontType.Bold);
				Grid.SetColumn (_heading, 1);
				_stack.Children.Add (_heading);

				Label _details = new Label { 
					FontSize = Scale (12)
				};
				_details.SetBinding (Label.TextProperty, ElementBinding (new ElementExtension { Path = "Id", Tag = "Description" }));
				_details.SetDynamicResource (Label.TextColorProperty, "SpeedUpText");
				Grid.SetRow (_details, 1);
				Grid.SetColumn (_details, 1);
				_stack.Children.Add (_details);

				_grid.Children.Add (_stack);

				// These colours are read once when the cell is created. The indexer throws if a
				// key is missing, and the cast throws if the value is not a Color.
				Button _usebtn = new Button { 
					WidthRequest = Scale (62), HeightRequest = Scale (35),
					StartColor = (Color) Application.Current.Resources ["JuiceButtonStart"],
					EndColor = (Color) Application.Current.Resources ["JuiceButtonEnd"],
					HorizontalOptions = LayoutOptions.Center, 
					VerticalOptions = LayoutOptions.Center
				};
				_usebtn.SetValue (Button.PlaySoundProperty, SoundFile.UseItem);
				_usebtn.SetValue (Border.BorderRadiusProperty, Scale (5));
				Grid.SetColumn (_usebtn, 2);

				// Every cell subscribes the same instance handler, so the sender argument is what
				// identifies the clicked row's button.
				_usebtn.Clicked += this.Handle_Clicked_Buy;

				StackLayout _stackLayout = new StackLayout {Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, Spacing = Scale (3) };

				Image _juiceImage = new Image { 
					Source = "JuiceIcon.png", WidthRequest = Scale (15), HorizontalOptions = LayoutOptions.End
				};
				_stackLayout.Children.Add (_juiceImage);

				Label _price = new Label { 
					HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center,  
					FontSize = Scale (14)
				};
				_price.SetBinding (Label.TextProperty, ElementBinding (new ElementExtension { Path = "Value", Id = "This.Cost" }));
				_price.SetValue (Fonts.FontTypeProperty, FontType.Italic);
				_stackLayout.Children.Add (_price);

				// The icon and price become the button's own content instead of button text.
				_usebtn.Children.Add (_stackLayout);
				_grid.Children.Add (_usebtn);
				_border.Children.Add (_grid);

				// The border is the cell's root, so its margin spaces the rows apart.
				return new ViewCell { View = _border };
			});
		}

		private static BindingBase ElementBinding (ElementExtension extension) {
			// ProvideValue is called with no service provider, so ElementExtension must build its
			// binding without one.
			return ((IMarkupExtension<BindingBase>) extension).ProvideValue (null);
		}
	}
}
