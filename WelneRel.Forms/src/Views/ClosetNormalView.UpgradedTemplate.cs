/*
 * Builds the visual tree for an upgraded row in code: a horizontal StackLayout holding a
 * MultiLabel, a Label and an AnimatedButton, returned as the template content. Localized texts,
 * sizes and margins come from markup extensions run through Provide, most of them with no service
 * provider. The button's Style and Command are the exceptions. Each gets a provider from
 * CreateServiceProvider that names the button as target, the stack as its parent, and then the
 * entries of parentValues.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;
using XamlButton = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		private sealed partial class UpgradedTemplate
		{
			internal object LoadDataTemplate ()
			{
				var stackLayout = new StackLayout ();
				stackLayout.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
				// Margins and sizes pass literal numbers through ScaleExtension or
				// ScaleThicknessExtension, so the numbers shown are what those extensions receive.
				stackLayout.SetValue (View.MarginProperty, Provide (new ScaleThicknessExtension { Value = new Thickness (25, 10, 0, 6) }));
				stackLayout.SetValue (StackLayout.SpacingProperty, 0d);

				var multiLabel = new MultiLabel ();
				multiLabel.SetValue (MultiLabel.Value1Property, Provide (new LocalizeExtension { Id = "Upgrade", ToUpper = true }));
				multiLabel.SetValue (MultiLabel.Value2Property, ": ");
				multiLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				multiLabel.SetValue (Label.FontSizeProperty, Provide (new ScaleExtension { Value = 10 }));
				multiLabel.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				stackLayout.Children.Add (multiLabel);

				var positionLabel = new Label ();
				positionLabel.SetValue (Label.TextProperty, Provide (new LocalizeExtension { Id = "Complete", ToUpper = true }));
				positionLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				positionLabel.SetValue (Label.FontSizeProperty, Provide (new ScaleExtension { Value = 10 }));
				positionLabel.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				stackLayout.Children.Add (positionLabel);

				var collectingButton = new AnimatedButton ();
				var styleResource = new StaticResourceExtension { Key = "collectButton" };
				// The StaticResourceExtension gets a provider that lists the button and the stack
				// as its parent. The stack is given as parent even though the button joins its
				// Children only later.
				collectingButton.Style = (Style)styleResource.ProvideValue (CreateServiceProvider (collectingButton, stackLayout, VisualElement.StyleProperty));
				collectingButton.SetValue (Border.BorderRadiusProperty, Provide (new ScaleExtension { Value = 8 }));
				collectingButton.SetValue (VisualElement.HeightRequestProperty, Provide (new ScaleExtension { Value = 31 }));
				collectingButton.SetValue (VisualElement.WidthRequestProperty, Provide (new ScaleExtension { Value = 72 }));
				collectingButton.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
				collectingButton.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				collectingButton.SetValue (XamlButton.TextProperty, Provide (new LocalizeExtension { Id = "Collect", ToUpper = true }));
				collectingButton.SetValue (XamlButton.FontSizeProperty, Provide (new ScaleExtension { Value = 12 }));
				// The command is resolved before it is assigned, with CommandProperty as the
				// target property, so ActionExtension sees the button and its parents when
				// handling "This.Collect".
				ICommand collectCommand = Provide (new ActionExtension { Id = "This.Collect" }, CreateServiceProvider (collectingButton, stackLayout, XamlButton.CommandProperty));
				collectingButton.SetValue (XamlButton.CommandProperty, collectCommand);
				collectingButton.SetValue (View.MarginProperty, Provide (new ScaleThicknessExtension { Value = new Thickness (25, 0, 0, 0) }));
				stackLayout.Children.Add (collectingButton);

				return stackLayout;
			}

			IServiceProvider CreateServiceProvider (object target, object parent, object targetProperty)
			{
				// The target goes at index 0, its parent at index 1, and parentValues from index 2
				// on. For example, three parent values give an array of five entries.
				var objectAndParents = new object[parentValues.Length + 2];
				Array.Copy (parentValues, 0, objectAndParents, 2, parentValues.Length);
				objectAndParents[0] = target;
				objectAndParents[1] = parent;

				var serviceProvider = new XamlServiceProvider ();
				serviceProvider.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (objectAndParents, targetProperty));
				return serviceProvider;
			}

			/// <summary>
			/// When no provider is passed, null goes straight to ProvideValue.
			/// </summary>
			static T Provide<T> (IMarkupExtension<T> extension, IServiceProvider serviceProvider = null)
			{
				return extension.ProvideValue (serviceProvider);
			}
		}
	}
}
