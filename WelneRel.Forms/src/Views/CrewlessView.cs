using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The crew screen of a player without a crew: it offers to start one, in the crew editor.
	/// </summary>
	public partial class CrewlessView : Grid
	{
		public CrewlessView()
		{
			InitializeComponent();
		}
	}
}
