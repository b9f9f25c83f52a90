/*
 * Registers attached properties that any bindable object can carry, each read and written through
 * a static Get/Set pair that wraps GetValue and SetValue. Nothing here reacts to a change: a value
 * sits on the object until something reads it with the getter. XAML finds each pair by the
 * registered name, so "Title" resolves to GetTitle and SetTitle, and renaming only one side breaks
 * the markup.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Attached settings a fragment or popup gives the page that shows it: title, header gradient,
	/// left view, background, tutorial id and business-team member.
	/// </summary>
	public static class Theme
	{
		/// <summary>
		/// An object that sets nothing reads back null for the string properties, Color.Default for
		/// the colours, 0 for Angle and false for HideTiledImage.
		/// </summary>
		public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached("Title", typeof(string), typeof(Theme), null);
		public static readonly BindableProperty StartColorProperty = BindableProperty.CreateAttached("StartColor", typeof(Color), typeof(Theme), Color.Default);
		public static readonly BindableProperty EndColorProperty = BindableProperty.CreateAttached("EndColor", typeof(Color), typeof(Theme), Color.Default);
		/// <summary>
		/// Declared as double with a 0d default; a default of any other type would make
		/// CreateAttached throw when Theme is first touched.
		/// </summary>
		public static readonly BindableProperty AngleProperty = BindableProperty.CreateAttached("Angle", typeof(double), typeof(Theme), 0d);
		/// <summary>
		/// Stores the view object itself, so every reader gets that same element.
		/// </summary>
		public static readonly BindableProperty LeftViewProperty = BindableProperty.CreateAttached("LeftView", typeof(View), typeof(Theme), null);
		public static readonly BindableProperty TutorialIdProperty = BindableProperty.CreateAttached("TutorialId", typeof(string), typeof(Theme), null);
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(Theme), Color.Default);
		public static readonly BindableProperty HideTiledImageProperty = BindableProperty.CreateAttached("HideTiledImage", typeof(bool), typeof(Theme), false);
		public static readonly BindableProperty NavigationIconColorProperty = BindableProperty.CreateAttached("NavigationIconColor", typeof(Color), typeof(Theme), Color.Default);
		/// <summary>
		/// A plain string with a null default; an empty string is stored as given and is not
		/// treated as unset here.
		/// </summary>
		public static readonly BindableProperty BizTeamProperty = BindableProperty.CreateAttached("BizTeam", typeof(string), typeof(Theme), null);

		/// <summary>
		/// The getters and setters take BindableObject rather than View, so these settings also
		/// attach to pages and other non-view objects.
		/// </summary>
		public static string GetTitle(BindableObject view) => (string)view.GetValue(TitleProperty);
		public static void SetTitle(BindableObject view, string value) => view.SetValue(TitleProperty, value);
		public static Color GetStartColor(BindableObject view) => (Color)view.GetValue(StartColorProperty);
		public static void SetStartColor(BindableObject view, Color value) => view.SetValue(StartColorProperty, value);
		public static Color GetEndColor(BindableObject view) => (Color)view.GetValue(EndColorProperty);
		public static void SetEndColor(BindableObject view, Color value) => view.SetValue(EndColorProperty, value);
		public static double GetAngle(BindableObject view) => (double)view.GetValue(AngleProperty);
		public static void SetAngle(BindableObject view, double value) => view.SetValue(AngleProperty, value);
		public static View GetLeftView(BindableObject view) => (View)view.GetValue(LeftViewProperty);
		public static void SetLeftView(BindableObject view, View value) => view.SetValue(LeftViewProperty, value);
		public static string GetTutorialId(BindableObject view) => (string)view.GetValue(TutorialIdProperty);
		public static void SetTutorialId(BindableObject view, string value) => view.SetValue(TutorialIdProperty, value);
		public static Color GetBackgroundColor(BindableObject view) => (Color)view.GetValue(BackgroundColorProperty);
		public static void SetBackgroundColor(BindableObject view, Color value) => view.SetValue(BackgroundColorProperty, value);
		public static bool GetHideTiledImage(BindableObject view) => (bool)view.GetValue(HideTiledImageProperty);
		public static void SetHideTiledImage(BindableObject view, bool value) => view.SetValue(HideTiledImageProperty, value);
		public static Color GetNavigationIconColor(BindableObject view) => (Color)view.GetValue(NavigationIconColorProperty);
		public static void SetNavigationIconColor(BindableObject view, Color value) => view.SetValue(NavigationIconColorProperty, value);
		public static string GetBizTeam(BindableObject view) => (string)view.GetValue(BizTeamProperty);
		public static void SetBizTeam(BindableObject view, string value) => view.SetValue(BizTeamProperty, value);
	}
}
