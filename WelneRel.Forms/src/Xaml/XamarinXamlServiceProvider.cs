using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The services a markup extension called from code needs: the target object and property
	/// being set.
	/// </summary>
	public class XamarinXamlServiceProvider : XamlServiceProvider
	{
		public XamarinXamlServiceProvider(object target, object targetProperty)
		{
			Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new[] { target }, targetProperty));
		}
	}
}
