namespace WelneRel.Core.Models
{
	/// <summary>
	/// Reports in-app purchases to install attribution.
	/// </summary>
	public interface IAttributionService
	{
		void TrackPurchase(Receipt receipt, double amount);
	}
}
