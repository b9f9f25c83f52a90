/*
 * A Xamarin.Forms page whose content is built from its XAML markup.
 */
using Xamarin.Forms;

namespace WelneRel.Forms
{
	public partial class TutorialArrowPage : ContentPage
	{
		public TutorialArrowPage ()
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent ();
		}
	}
}
