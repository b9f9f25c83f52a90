/*
 * Builds, in code, a horizontal row with a bold, localized "Delivery: Complete" caption followed
 * by a styled "Collect" button tied to an action command. LoadDataTemplate creates the controls,
 * gives them one shared name scope, and resolves the button's style and command through markup
 * extensions. Each of those extensions gets a service provider from CreateServiceProvider that
 * puts the button and the row ahead of the parent values. Localize, Scale and ScaleThickness wrap
 * their extensions without a provider, so captions come back upper-cased and the fixed sizes and
 * margins are passed through scaling.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		private static View LoadDataTemplate(object[] parentValues)
		{
			StackLayout layout = new StackLayout();
			MultiLabel deliveryLabel = new MultiLabel();
			Xamarin.Forms.Label completeLabel = new Xamarin.Forms.Label();
			AnimatedButton collectButton = new AnimatedButton();

			// One name scope is attached to all four elements, so both provider-based lookups
			// below resolve names against the same scope.
			NameScope nameScope = new NameScope();
			NameScope.SetNameScope(layout, nameScope);
			NameScope.SetNameScope(deliveryLabel, nameScope);
			NameScope.SetNameScope(completeLabel, nameScope);
			NameScope.SetNameScope(collectButton, nameScope);

			layout.Orientation = StackOrientation.Horizontal;
			layout.Margin = ScaleThickness(new Thickness(25, 10, 0, 6));
			layout.Spacing = 0.0;

			deliveryLabel.SetValue(MultiLabel.Value1Property, Localize("Delivery"));
			deliveryLabel.SetValue(MultiLabel.Value2Property, ": ");
			deliveryLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
			deliveryLabel.FontSize = Scale(10.0);
			deliveryLabel.VerticalTextAlignment = TextAlignment.Center;
			layout.Children.Add(deliveryLabel);

			completeLabel.Text = Localize("Complete");
			completeLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Bold));
			completeLabel.FontSize = Scale(10.0);
			completeLabel.VerticalTextAlignment = TextAlignment.Center;
			layout.Children.Add(completeLabel);

			// The "collectButton" style is found as a static resource, with the button as the
			// target and the row as its parent, followed by parentValues for resolving further up.
			StaticResourceExtension styleResource = new StaticResourceExtension
			{
				Key = "collectButton"
			};
			collectButton.Style = (Style)((IMarkupExtension)styleResource).ProvideValue(
				CreateServiceProvider(parentValues, collectButton, layout, VisualElement.StyleProperty, nameScope));
			collectButton.SetValue(Border.BorderRadiusProperty, Scale(8.0));
			collectButton.HeightRequest = Scale(31.0);
			collectButton.WidthRequest = Scale(72.0);
			collectButton.VerticalOptions = LayoutOptions.Center;
			collectButton.HorizontalOptions = LayoutOptions.Center;
			collectButton.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, Localize("Collect"));
			collectButton.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale(12.0));
			// An action extension produces the command for "This.Collect", which is then set
			// directly on the button's CommandProperty.
			ActionExtension collectAction = new ActionExtension
			{
				Id = "This.Collect"
			};
			ICommand collectCommand = ((IMarkupExtension<ICommand>)collectAction).ProvideValue(
				CreateServiceProvider(parentValues, collectButton, layout, WelneRel.Forms.Xaml.Button.CommandProperty, nameScope));
			collectButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, collectCommand);
			collectButton.Margin = ScaleThickness(new Thickness(25, 0, 0, 0));
			layout.Children.Add(collectButton);

			return layout;
		}

		private static IServiceProvider CreateServiceProvider(object[] parentValues, object target, object parent, BindableProperty property, INameScope nameScope)
		{
			// The target and parent fill the first two slots and parentValues follows from index
			// 2. For example, three parent values give the five-element array [button, row, p0,
			// p1, p2].
			object[] objects = new object[parentValues.Length + 2];
			Array.Copy(parentValues, 0, objects, 2, parentValues.Length);
			objects[0] = target;
			objects[1] = parent;
			XamlServiceProvider provider = new XamlServiceProvider();
			provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objects, property));
			// The INameScopeProvider interface type is looked up by name on NameScopeProvider's
			// type and used as the service key.
			provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider
			{
				NameScope = nameScope
			});
			return provider;
		}

		private static string Localize(string id)
		{
			LocalizeExtension extension = new LocalizeExtension
			{
				ToUpper = true,
				Id = id
			};
			// No service provider is passed, and ToUpper asks for the text of the id in upper
			// case.
			return ((IMarkupExtension<string>)extension).ProvideValue(null);
		}

		private static double Scale(double value)
		{
			ScaleExtension extension = new ScaleExtension
			{
				Value = value
			};
			// Turns a design-time size into a scaled one without a service provider;
			// ScaleThickness does the same for all four sides of a margin.
			return ((IMarkupExtension<double>)extension).ProvideValue(null);
		}

		private static Thickness ScaleThickness(Thickness value)
		{
			ScaleThicknessExtension extension = new ScaleThicknessExtension
			{
				Value = value
			};
			return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
		}
	}
}
