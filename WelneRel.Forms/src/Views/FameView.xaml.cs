/*
 * Loads this StackLayout's XAML at runtime and caches its named buttons, ad panel and divider in
 * fields, while a static helper supplies a row template that shows each item's Id and Value as a
 * dotted line.
 */
using Xamarin.Forms;
using System.IO;
namespace WelneRel.Forms.Views
{
	public partial class FameView : StackLayout
	{
		private void __InitComponentRuntime ()
		{
			// This must run first, because the named elements exist for FindByName only once the
			// XAML tree is loaded.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(FameView));
			_viewCrewButton = this.FindByName<WelneRel.Forms.Xaml.Button>("_viewCrewButton");
			_crewAd = this.FindByName<StackLayout>("_crewAd");
			_crewAdDivider = this.FindByName<BoxView>("_crewAdDivider");
			_gearDetails = this.FindByName<WelneRel.Forms.Xaml.Button>("_gearDetails");
		}

		private static DataTemplate CreateDetailLineTemplate ()
		{
			// The factory runs once per templated item, so every row gets its own DottedLine.
			return new DataTemplate (() => {
				var line = new WelneRel.Forms.Xaml.DottedLine ();
				global::Xamarin.Forms.Xaml.IMarkupExtension<BindingBase> idBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Id" };
				line.SetBinding (WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, idBinding.ProvideValue (null));
				global::Xamarin.Forms.Xaml.IMarkupExtension<BindingBase> valueBinding = new WelneRel.Forms.Xaml.ElementExtension { Path = "Value" };
				line.SetBinding (WelneRel.Forms.Xaml.DottedLine.RightTextProperty, valueBinding.ProvideValue (null));
				// Dynamic resources keep both text colors following ProfileText if that resource
				// is replaced.
				line.SetDynamicResource (WelneRel.Forms.Xaml.DottedLine.LeftColorProperty, "ProfileText");
				line.SetDynamicResource (WelneRel.Forms.Xaml.DottedLine.RightColorProperty, "ProfileText");
				line.SetValue (VisualElement.BackgroundColorProperty, Color.Transparent);
				line.SetValue (WelneRel.Forms.Xaml.DottedLine.RightFontTypeProperty, WelneRel.Forms.Xaml.FontType.Italic);
				return line;
			});
		}
	}
}
