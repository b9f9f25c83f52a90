/*
 * Code-behind for a Border view whose content comes from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class TrainingCampSessionComplete : Border
	{
		public TrainingCampSessionComplete ()
		{
			InitializeComponent ();
		}
	}
}
