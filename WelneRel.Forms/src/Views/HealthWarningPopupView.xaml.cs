/*
 * Builds the popup's XAML-defined content when the view is constructed.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class HealthWarningPopupView : Border
	{
		public HealthWarningPopupView ()
		{
			InitializeComponent ();
		}
	}
}
