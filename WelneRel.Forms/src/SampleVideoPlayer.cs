/*
 * Defines a Xamarin.Forms page whose layout comes from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;


namespace WelneRel.Forms
{
	public partial class SampleVideoPlayer : ContentPage
	{
		public SampleVideoPlayer ()
		{
			// Builds the XAML-declared controls; they do not exist before this call.
			InitializeComponent ();
		}
	}
}
