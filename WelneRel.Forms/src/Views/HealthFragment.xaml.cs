using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The health place: the player's physical and mental health, and the instant heals bought
	/// with juice. The health coach (Theme.BizTeam) offers the rest and meal boosts.
	/// </summary>
	public partial class HealthFragment : MaskedContentView
	{
		public HealthFragment()
		{
			InitializeComponent();
		}
	}
}
