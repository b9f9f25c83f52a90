using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Buys the bound store offer. The platform store is asked first; only a paid purchase runs the
	/// offer's Purchase action, with the store's receipt as its _Receipt parameter.
	/// </summary>
	public class PurchaseExtension : AsyncCommand
	{
		protected override async Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
		{
			PurchaseService store;
			if (parent == null || !ServiceContainer.TryResolve(out store))
				return;

			var receipt = await store.Purchase(parent.Id);
			if (receipt == null)
				return;

			var action = gameViewModel.Resolver.Lookup<ActionViewModel>("This.Purchase", parent);
			if (action == null)
				return;

			gameViewModel.SetParameter("_Receipt", receipt, false);
			try
			{
				var reason = await action.Execute();
				if (reason != null)
					throw new ReasonException(reason);
			}
			finally
			{
				gameViewModel.ClearParameter("_Receipt");
			}
		}
	}
}
