using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// XAML looks a name up as "NameExtension" first, so welnerel:Navigate.IsTopmost and the other
	/// attached properties of Navigate are found on this class; they are Navigate's own. Command is
	/// left out: here it must stay the plain property that chains a command after this one.
	/// </summary>
	public partial class NavigateExtension
	{
		public static readonly BindableProperty HideBottomNavigationProperty = Navigate.HideBottomNavigationProperty;
		public static readonly BindableProperty IsTopmostProperty = Navigate.IsTopmostProperty;
		public static readonly BindableProperty IsBusyProperty = Navigate.IsBusyProperty;
		public static readonly BindableProperty IsTriggeredProperty = Navigate.IsTriggeredProperty;
	}
}
