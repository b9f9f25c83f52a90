namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Binds to the store offers: the children of Game.Purchases.
	/// </summary>
	public class PurchasesExtension : ElementExtension
	{
		public PurchasesExtension()
		{
			Id = "Game.Purchases";
			Path = "Elements";
		}
	}
}
