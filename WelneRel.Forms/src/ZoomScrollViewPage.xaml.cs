/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;


namespace WelneRel.Forms
{	
	public partial class ZoomScrollViewPage : ContentPage
	{	
		public ZoomScrollViewPage()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent ();
		}
	}
}
