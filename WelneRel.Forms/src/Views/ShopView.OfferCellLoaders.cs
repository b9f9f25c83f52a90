/*
 * There are three cell loaders, one per offer type. Each builds the same ShopItemTemplate, passing
 * the list and this view as parent values and this view as root.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class ShopView : Grid
	{
		/// <summary>
		/// The list is passed as the first parent value of every shop cell.
		/// </summary>
		private ListView _list;

		/// <summary>
		/// The three offer types share the one shop card.
		/// </summary>
		private object LoadJuiceBasicCell()
		{
			return new ShopItemTemplate { parentValues = new object[] { _list, this }, root = this }.LoadDataTemplate();
		}

		private object LoadOneTimeBasicCell()
		{
			return new ShopItemTemplate { parentValues = new object[] { _list, this }, root = this }.LoadDataTemplate();
		}

		private object LoadSalesBasicCell()
		{
			return new ShopItemTemplate { parentValues = new object[] { _list, this }, root = this }.LoadDataTemplate();
		}

		private sealed partial class ShopItemTemplate
		{
			internal object[] parentValues;
			internal ShopView root;
		}
	}
}
