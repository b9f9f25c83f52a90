/*
 * Builds a DataTemplate whose items are gray DottedLine views, with the left text bound to each
 * item's Id and the right text to its Value. The bindings come from running ElementExtension in
 * code, and colours are looked up in this view's resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamPositionFragment : MaskedContentView
	{
		private DataTemplate CreatePositionLineTemplate()
		{
			return new DataTemplate(() =>
			{
				var dottedLine = new DottedLine();
				dottedLine.SetBinding(DottedLine.LeftTextProperty, ProvideElementBinding("Id", dottedLine, DottedLine.LeftTextProperty));
				dottedLine.SetBinding(DottedLine.RightTextProperty, ProvideElementBinding("Value", dottedLine, DottedLine.RightTextProperty));
				dottedLine.LeftColor = FindColor("Gray");
				dottedLine.RightColor = FindColor("Gray");
				dottedLine.HorizontalOptions = LayoutOptions.FillAndExpand;
				dottedLine.VerticalOptions = LayoutOptions.Center;
				dottedLine.BackgroundColor = FindColor("Gray");
				return dottedLine;
			});
		}

		private BindingBase ProvideElementBinding(string path, BindableObject target, BindableProperty property)
		{
			var serviceProvider = new XamlServiceProvider();
			// The extension sees the dotted line as its target and this fragment next in the
			// object chain.
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target, this }, property));
			return ((IMarkupExtension<BindingBase>)new ElementExtension { Path = path }).ProvideValue(serviceProvider);
		}

		private Color FindColor(string key)
		{
			object value;
			// A local entry takes precedence. Otherwise the application dictionary is indexed,
			// which throws if the key is absent.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return (Color)value;
			return (Color)Application.Current.Resources[key];
		}
	}
}
