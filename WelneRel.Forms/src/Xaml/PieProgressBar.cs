using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A progress bar the platform draws as a pie, or as an arc only.
	/// </summary>
	public class PieProgressBar : ProgressBar
	{
		public static readonly BindableProperty IsArcOnlyProperty = BindableProperty.Create(nameof(IsArcOnly), typeof(bool), typeof(PieProgressBar), false);

		public bool IsArcOnly { get { return (bool)GetValue(IsArcOnlyProperty); } set { SetValue(IsArcOnlyProperty, value); } }
	}
}
