/*
 * Declares attached flags and a command for views, and runs that command when IsTriggered becomes
 * true. The flags are only stored here; OnIsTriggeredChanged is the single piece of behaviour, and
 * it reads the Command attached to the same view.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Attached navigation settings of a fragment or popup. IsTriggered turning true runs the
	/// view's Command once, e.g. when a bound game value is reached.
	/// </summary>
	public static class Navigate
	{
		public static readonly BindableProperty HideBottomNavigationProperty = BindableProperty.CreateAttached("HideBottomNavigation", typeof(bool), typeof(Navigate), false);
		public static readonly BindableProperty IsTopmostProperty = BindableProperty.CreateAttached("IsTopmost", typeof(bool), typeof(Navigate), false);
		public static readonly BindableProperty IsBusyProperty = BindableProperty.CreateAttached("IsBusy", typeof(bool), typeof(Navigate), false);
		public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(Navigate), null);
		/// <summary>
		/// The callback fires only when the value changes, so IsTriggered must return to false
		/// before another true runs the command again; setting true twice in a row runs it once.
		/// </summary>
		public static readonly BindableProperty IsTriggeredProperty = BindableProperty.CreateAttached("IsTriggered", typeof(bool), typeof(Navigate), false, propertyChanged: OnIsTriggeredChanged);

		public static bool GetHideBottomNavigation(BindableObject view) => (bool)view.GetValue(HideBottomNavigationProperty);
		public static void SetHideBottomNavigation(BindableObject view, bool value) => view.SetValue(HideBottomNavigationProperty, value);
		public static bool GetIsTopmost(BindableObject view) => (bool)view.GetValue(IsTopmostProperty);
		public static void SetIsTopmost(BindableObject view, bool value) => view.SetValue(IsTopmostProperty, value);
		public static bool GetIsBusy(BindableObject view) => (bool)view.GetValue(IsBusyProperty);
		public static void SetIsBusy(BindableObject view, bool value) => view.SetValue(IsBusyProperty, value);
		public static ICommand GetCommand(BindableObject view) => (ICommand)view.GetValue(CommandProperty);
		public static void SetCommand(BindableObject view, ICommand value) => view.SetValue(CommandProperty, value);
		public static bool GetIsTriggered(BindableObject view) => (bool)view.GetValue(IsTriggeredProperty);
		public static void SetIsTriggered(BindableObject view, bool value) => view.SetValue(IsTriggeredProperty, value);

		private static void OnIsTriggeredChanged(BindableObject view, object oldValue, object newValue)
		{
			// The command is read at the moment of the change, so Command must already be set when
			// IsTriggered turns true; a command attached later does not run for that earlier
			// trigger.
			var command = GetCommand(view);
			// Turning false does nothing, and the command gets a null parameter for both
			// CanExecute and Execute.
			if ((bool)newValue && command != null && command.CanExecute(null))
				command.Execute(null);
		}
	}
}
