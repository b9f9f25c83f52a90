using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class DealsFragment : MaskedContentView
	{
		private sealed partial class ContactCellTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class HiredCellTemplate
		{
			internal object[] parentValues;
		}

		/// <summary>
		/// A business-team position by its Status: a hired member (Active) shows who holds it and
		/// the contract; an open (Empty) or Locked position shows its status. Each opens the
		/// position's contacts.
		/// </summary>
		private object LoadActiveCell()
		{
			return new HiredCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		private object LoadEmptyCell()
		{
			return new ContactCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		private object LoadLockedCell()
		{
			return new ContactCellTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}
	}
}
