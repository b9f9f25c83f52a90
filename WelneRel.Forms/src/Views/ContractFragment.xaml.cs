using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A team's contract offer (the team picked, or the current contract to renegotiate); signing
	/// it shows the player's contract.
	/// </summary>
	public partial class ContractFragment : MaskedContentView
	{
		public ContractFragment()
		{
			InitializeComponent();
		}
	}
}
