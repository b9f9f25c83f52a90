using System.Threading.Tasks;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// In-app purchases through the store of the platform; the platform head registers its own.
	/// </summary>
	public abstract class PurchaseService
	{
		/// <summary>
		/// Buys the store product and gives its receipt, or null when nothing was paid.
		/// </summary>
		public virtual Task<string> Purchase(string productId)
		{
			return Task.FromResult<string>(null);
		}
	}
}
