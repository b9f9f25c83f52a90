/*
 * Code-behind for a XAML-defined view; its constructor only loads the markup.
 */
using Xamarin.Forms;


namespace WelneRel.Forms.Views
{
	public partial class PlayerResultsView : Xaml.Button
	{
        public PlayerResultsView()
		{
			// Builds the elements declared in the XAML before anything uses them.
			InitializeComponent();
		}
	}
}
