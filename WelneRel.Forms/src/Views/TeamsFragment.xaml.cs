using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The teams that offer the player a contract; a team opens its details. It is the first
	/// screen of the deals tutorial and is reached from the deals app to sign or change teams.
	/// </summary>
	public partial class TeamsFragment : MaskedContentView
	{
		public TeamsFragment()
		{
			InitializeComponent();
		}
	}
}
