/*
 * Grid view whose layout and children come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {
	public partial class SpotlightCrewSearchResults : Grid {

		public SpotlightCrewSearchResults() {
			// Loads the XAML-declared content; without it the grid stays empty.
			InitializeComponent ();
		}

	}
}
