using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class CrewDonationsView : MaskedContentView
	{
		/// <summary>
		/// One donation card per benefit of the crew.
		/// </summary>
		private object CreateBenefitTemplate()
		{
			return new DonationItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		private sealed partial class DonationItemTemplate
		{
			internal object[] parentValues;
		}
	}
}
