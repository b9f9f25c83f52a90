/*
 * Builds a data template that shows each item as a DottedLine with its Id on the left and its
 * Value on the right, hidden when the "notEquals" converter is given "0" as its parameter.
 * Bindings come from running ElementExtension markup extensions through a hand-built XAML service
 * provider. Resources are found by walking up the element tree, then falling back to application
 * resources.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

using WelneRel.Forms.Xaml;


namespace WelneRel.Forms.Views {
	public partial class BizTeamPositionFragment : MaskedContentView  {
		DataTemplate CreateValueLineTemplate ()
		{
			return new DataTemplate (() => {
				var line = new DottedLine ();
				// Each created line gets its own name scope, which ProvideBinding passes to the
				// extension.
				var nameScope = new NameScope ();
				NameScope.SetNameScope (line, nameScope);

				var visibility = new ElementExtension {
					Path = "Value",
					Converter = (IValueConverter)FindResource ("notEquals"),
					ConverterParameter = "0"
				};
				line.SetBinding (VisualElement.IsVisibleProperty, ProvideBinding (visibility, line, VisualElement.IsVisibleProperty, nameScope));
				line.SetBinding (DottedLine.LeftTextProperty, ProvideBinding (new ElementExtension { Path = "Id" }, line, DottedLine.LeftTextProperty, nameScope));
				line.SetBinding (DottedLine.RightTextProperty, ProvideBinding (new ElementExtension { Path = "Value" }, line, DottedLine.RightTextProperty, nameScope));

				line.LeftColor = (Color)FindResource ("Gray");
				line.RightColor = (Color)FindResource ("Gray");
				line.HorizontalOptions = LayoutOptions.FillAndExpand;
				line.VerticalOptions = LayoutOptions.Center;
				return line;
			});
		}

		BindingBase ProvideBinding (ElementExtension extension, BindableObject target, BindableProperty property, INameScope nameScope)
		{
			var services = new XamlServiceProvider ();
			// The target chain lists the line first and this fragment second, as the provide-value
			// target for the bound property.
			services.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (new object[] { target, this }, property));
			services.Add (typeof (INameScopeProvider), new NameScopeProvider { NameScope = nameScope });
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue (services);
		}

		object FindResource (string key)
		{
			object value;
			// The nearest ancestor holding the key wins, so a "Gray" defined on this fragment
			// shadows one in application resources.
			for (Element element = this; element != null; element = element.Parent) {
				var visual = element as VisualElement;
				if (visual != null && visual.Resources != null && visual.Resources.TryGetValue (key, out value))
					return value;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			// A missing key throws instead of returning null, so the error surfaces when the
			// template creates a line.
			throw new KeyNotFoundException (key);
		}
	}
}
