/*
 * Code-behind for a XAML-defined view deriving from MaskedContentView; construction only loads the
 * markup.
 */
using WelneRel.Core.Services;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class SpotlightPlayerFragment : MaskedContentView
	{
		public SpotlightPlayerFragment ()
		{
			// Builds the elements declared in the paired XAML before anything uses them.
			InitializeComponent ();		
		}
	}
}
