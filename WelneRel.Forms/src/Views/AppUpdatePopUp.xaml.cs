/*
 * Builds this Border-derived view from its paired XAML markup when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class AppUpdatePopUp : WelneRel.Forms.Xaml.Border
	{
		public AppUpdatePopUp()
		{
			InitializeComponent();
		}
	}
}
