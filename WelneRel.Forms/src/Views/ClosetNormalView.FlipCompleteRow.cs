/*
 * Builds in code a data template for a horizontal row: a bold, localized "Flip: Complete" caption,
 * then a styled collect button whose command comes from an action markup extension. The template
 * captures the view in an array. Each time the template is instantiated, LoadCollectTemplate
 * builds fresh controls and hands that array to CreateServiceProvider, so the style and action
 * extensions see the button, its layout and the view. Every size, font size and margin goes
 * through Scale or ScaleThickness.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

using WelneRel.Forms.Xaml;


namespace WelneRel.Forms.Views {
	public partial class ClosetNormalView : Border {
		DataTemplate CreateCollectTemplate ()
		{
			// The lambda captures this single array, so every row built from the template resolves
			// against the same view.
			var parentValues = new object[] { this };
			return new DataTemplate (() => LoadCollectTemplate (parentValues));
		}

		static View LoadCollectTemplate (object[] parentValues)
		{
			var layout = new StackLayout ();
			layout.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
			layout.SetValue (View.MarginProperty, ScaleThickness ("25,10,0,6"));

			var flipLabel = new MultiLabel ();
			flipLabel.SetValue (MultiLabel.Value1Property, Localize ("Flip"));
			flipLabel.SetValue (MultiLabel.Value2Property, ": ");
			flipLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			flipLabel.SetValue (Label.FontSizeProperty, Scale (10d));
			flipLabel.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			layout.Children.Add (flipLabel);

			var completeLabel = new Label ();
			completeLabel.SetValue (Label.TextProperty, Localize ("Complete"));
			completeLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			completeLabel.SetValue (Label.FontSizeProperty, Scale (10d));
			completeLabel.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			layout.Children.Add (completeLabel);

			var collectButton = new AnimatedButton ();
			var styleExtension = new StaticResourceExtension { Key = "collectButton" };
			// The style is not assigned directly; the "collectButton" key is resolved through the
			// extension, with a provider whose targets start at this button.
			collectButton.Style = (Style)((IMarkupExtension)styleExtension).ProvideValue (
				CreateServiceProvider (collectButton, layout, parentValues, VisualElement.StyleProperty));
			collectButton.SetValue (Border.BorderRadiusProperty, Scale (8d));
			collectButton.SetValue (VisualElement.HeightRequestProperty, Scale (31d));
			collectButton.SetValue (VisualElement.WidthRequestProperty, Scale (72d));
			collectButton.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
			collectButton.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
			collectButton.SetValue (WelneRel.Forms.Xaml.Button.TextProperty, Localize ("Collect"));
			collectButton.SetValue (WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale (12d));
			var actionExtension = new ActionExtension { Id = "This.Collect" };
			// The command is produced with CommandProperty as the target property and is then set
			// explicitly on the button.
			var command = ((IMarkupExtension<ICommand>)actionExtension).ProvideValue (
				CreateServiceProvider (collectButton, layout, parentValues, WelneRel.Forms.Xaml.Button.CommandProperty));
			collectButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, command);
			collectButton.SetValue (View.MarginProperty, ScaleThickness ("25,0,0,0"));
			layout.Children.Add (collectButton);

			return layout;
		}

		static IServiceProvider CreateServiceProvider (object target, object parent, object[] parentValues, BindableProperty property)
		{
			// The target goes at index 0, its parent at 1, and the captured values from index 2.
			// Example: with parentValues {view}, targets becomes {button, layout, view}.
			var targets = new object[parentValues.Length + 2];
			Array.Copy (parentValues, 0, targets, 2, parentValues.Length);
			targets[0] = target;
			targets[1] = parent;

			var serviceProvider = new XamlServiceProvider ();
			serviceProvider.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (targets, property));
			return serviceProvider;
		}

		static Thickness ScaleThickness (string value)
		{
			// "25,10,0,6" parses to left 25, top 10, right 0, bottom 6 before the extension scales
			// it.
			var extension = new ScaleThicknessExtension {
				Value = (Thickness)new ThicknessTypeConverter ().ConvertFromInvariantString (value)
			};
			return ((IMarkupExtension<Thickness>)extension).ProvideValue (null);
		}
	}
}
