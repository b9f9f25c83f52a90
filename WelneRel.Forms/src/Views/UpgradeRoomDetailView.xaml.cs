/*
 * Code-behind for a Border-derived view whose constructor only loads its XAML.
 */
using Xamarin.Forms;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class UpgradeRoomDetailView : Border
	{
        public UpgradeRoomDetailView()
		{
			// Builds the XAML-defined children; named elements are unset until this runs.
			InitializeComponent();
        }
	}
}
