/*
 * Builds one data-template row in code: a horizontal stack holding a bold, localized, upper-cased
 * "Flipping" caption, a stopwatch image, a bold label bound to TimeRemaining, and a transparent
 * speed-up button that opens a popup. Each markup extension is resolved by hand through Provide.
 * The ones that need context get a service provider from CreateServices, whose parent chain
 * Prepend builds from the row's own elements followed by parentValues. All elements share one
 * NameScope.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using Label = Xamarin.Forms.Label;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		private sealed partial class FlippingTimerTemplate
		{
			internal object LoadDataTemplate()
			{
				var nameScope     = new NameScope();
				var component     = new StackLayout();
				var abilityName   = new MultiLabel();
				var timerIcon     = new Image();
				var abilityValue  = new Label();
				var timeBinding   = new ElementExtension();
				var speedUpButton = new Button();
				var speedUpImage  = new Image();

				// Every element, the stack included, gets the same scope, so name lookups from any
				// element resolve within this row.
				foreach (BindableObject element in new BindableObject[] { component, abilityName, timerIcon, abilityValue, speedUpButton, speedUpImage })
					NameScope.SetNameScope(element, nameScope);

				component.Orientation = StackOrientation.Horizontal;
				// With no services passed, this extension and the other Scale extensions are
				// provided with a null service provider.
				component.Margin      = Provide(new ScaleThicknessExtension { Value = new Thickness(25, 10, 0, 6) });
				component.Spacing     = 0.0;

				abilityName.SetValue(MultiLabel.Value1Property, Provide(new LocalizeExtension { ToUpper = true, Id = "Flipping" }));
				abilityName.SetValue(MultiLabel.Value2Property, ": ");
				abilityName.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				abilityName.SetValue(Label.FontSizeProperty, Provide(new ScaleExtension { Value = 10.0 }));
				abilityName.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				component.Children.Add(abilityName);

				timerIcon.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("StopwatchIcon"));
				component.Children.Add(timerIcon);

				timeBinding.Path = "TimeRemaining";
				// The reflected Converter property is handed to the resource lookup as the
				// property the value will be assigned to.
				var converterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter");
				// The "time" converter is resolved before the binding is provided below, so the
				// binding carries it. Its parent chain is timeBinding, abilityValue and component,
				// followed by parentValues.
				timeBinding.Converter = (IValueConverter)((IMarkupExtension)new Xamarin.Forms.Xaml.StaticResourceExtension { Key = "time" })
					.ProvideValue(CreateServices(Prepend(parentValues, timeBinding, abilityValue, component), converterProperty, nameScope));
				timeBinding.Id = "This.GearDeconstructing";

				// The parent chain here starts at abilityValue, so the binding's target context is
				// the label and its enclosing stack.
				abilityValue.SetBinding(Label.TextProperty, Provide(timeBinding, CreateServices(Prepend(parentValues, abilityValue, component), Label.TextProperty, nameScope)));
				abilityValue.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				abilityValue.FontSize              = Provide(new ScaleExtension { Value = 10.0 });
				abilityValue.VerticalTextAlignment = TextAlignment.Center;
				component.Children.Add(abilityValue);

				var navigate = new NavigateExtension
				{
					Mode      = NavigationMode.Popup,
					Type      = typeof(SpeedUpPopup),
					Element   = "This.GearDeconstructing",
					Operation = NavigationOperation.Forward
				};
				// The navigation command's parent chain is speedUpButton, component, then
				// parentValues.
				speedUpButton.SetValue(Button.CommandProperty, Provide(navigate, CreateServices(Prepend(parentValues, speedUpButton, component), Button.CommandProperty, nameScope)));
				speedUpButton.BackgroundColor   = Color.Transparent;
				speedUpButton.HeightRequest     = Provide(new ScaleExtension { Value = 30.0 });
				speedUpButton.WidthRequest      = Provide(new ScaleExtension { Value = 36.0 });
				speedUpButton.VerticalOptions   = LayoutOptions.Center;
				speedUpButton.HorizontalOptions = LayoutOptions.End;
				speedUpButton.Margin            = Provide(new ScaleThicknessExtension { Value = new Thickness(25, 0, 0, 0) });

				speedUpImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("SpeedUps.png"));
				// This Button type exposes Children, so the image sits inside the button rather
				// than being set as a source.
				speedUpButton.Children.Add(speedUpImage);
				component.Children.Add(speedUpButton);

				return component;
			}

			private static T Provide<T>(IMarkupExtension<T> extension, IServiceProvider services = null)
			{
				return extension.ProvideValue(services);
			}

			/// <summary>
			/// Items come first, then parents. With two items and three parents, the result is [i0,
			/// i1, p0, p1, p2]. With no items, it is a copy of parents.
			/// </summary>
			private static object[] Prepend(object[] parents, params object[] items)
			{
				var result = new object[items.Length + parents.Length];
				Array.Copy(items, result, items.Length);
				Array.Copy(parents, 0, result, items.Length, parents.Length);
				return result;
			}

			/// <summary>
			/// Registers two services. The first is the value target, built from the parent chain
			/// and property. The second is the name-scope provider, whose interface is looked up by
			/// name on NameScopeProvider.
			/// </summary>
			private static IServiceProvider CreateServices(object[] parents, object targetProperty, INameScope nameScope)
			{
				var services = new XamlServiceProvider();
				services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty));
				services.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
				return services;
			}
		}

		private sealed partial class RootClosure
		{
			internal object[] parentValues;
			internal ClosetNormalView root;
		}
	}
}
