/*
 * Grid view whose children are declared in companion XAML markup.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

using WelneRel.Core;

namespace WelneRel.Forms.Views
{
	public partial class TeamPlayerView : Grid
	{
		public TeamPlayerView ()
		{
			// Builds the markup's elements; named element fields stay unset until this runs.
			InitializeComponent ();
		}
	}
}
