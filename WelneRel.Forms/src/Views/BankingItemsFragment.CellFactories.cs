using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BankingItemsFragment : MaskedContentView
	{
		private sealed partial class UseRowTemplate
		{
			internal object[] parentValues;
		}

		/// <summary>
		/// A money item the player holds shows its Use row; one to buy first its BuyAndUse row.
		/// </summary>
		private object CreateUseCell()
		{
			return new UseRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		private object CreateBuyAndUseCell()
		{
			return LoadDataTemplate();
		}

		/// <summary>
		/// Earnings and payouts are name and amount lines.
		/// </summary>
		private object CreateEarningsCell()
		{
			return CreateDottedLineCell();
		}

		private object CreatePayoutsCell()
		{
			return CreateDottedLineCell();
		}
	}
}
