/*
 * Builds in code the item template for position rows. Each item becomes a dotted line with the
 * item's Id on the left and its Value on the right, and its visibility is bound to Value through
 * the "notEquals" converter with parameter "0". Bindings come from element markup extensions, each
 * given a hand-built service provider that supplies the line, this view and the line's name scope.
 * Resources are looked up in the view first, then in the application.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BizTeamPositionFragment : Xaml.MaskedContentView
	{
		private DataTemplate CreatePositionItemTemplate()
		{
			// The factory runs once for each created item, so each line gets its own NameScope.
			return new DataTemplate(() =>
			{
				var line = new Xaml.DottedLine();
				var scope = new NameScope();
				NameScope.SetNameScope(line, scope);

				var visibility = new Xaml.ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)FindResource("notEquals"),
					ConverterParameter = "0"
				};
				line.SetBinding(VisualElement.IsVisibleProperty,
					ProvideElementBinding(visibility, line, VisualElement.IsVisibleProperty, scope));

				line.SetBinding(Xaml.DottedLine.LeftTextProperty,
					ProvideElementBinding(new Xaml.ElementExtension { Path = "Id" }, line, Xaml.DottedLine.LeftTextProperty, scope));

				line.SetBinding(Xaml.DottedLine.RightTextProperty,
					ProvideElementBinding(new Xaml.ElementExtension { Path = "Value" }, line, Xaml.DottedLine.RightTextProperty, scope));

				line.LeftColor = (Color)FindResource("Gray");
				line.RightColor = (Color)FindResource("Gray");
				line.HorizontalOptions = LayoutOptions.FillAndExpand;
				line.VerticalOptions = LayoutOptions.Center;
				line.BackgroundColor = Color.Default;
				return line;
			});
		}

		private BindingBase ProvideElementBinding(Xaml.ElementExtension extension, BindableObject target, BindableProperty property, INameScope scope)
		{
			NameScope.SetNameScope(extension, scope);
			var serviceProvider = new XamlServiceProvider();
			// The line comes first in the array, so it is the target object and this view is its
			// parent.
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target, this }, property));
			serviceProvider.Add(typeof(INameScopeProvider), new NameScopeProvider { NameScope = scope });
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(serviceProvider);
		}

		private object FindResource(string key)
		{
			object value;
			// View resources win over application resources that use the same key.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			// A missing key fails here with the key in the message, not later at a cast.
			throw new InvalidOperationException("StaticResource not found for key " + key);
		}
	}
}
