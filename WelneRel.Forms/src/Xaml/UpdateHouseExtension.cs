/*
 * Refreshes the rooms of an open house view, if one is found, and then clears the _X and _Y
 * parameters on the game view model.
 */
using System.Threading.Tasks;

using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;

namespace WelneRel.Forms.Xaml
{
    public class UpdateHouseExtension : AsyncCommand
	{
        protected override Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
        {
            HouseFragment view = ServiceContainer.Resolve<NavigationService>()
                .FindView<HouseFragment>();

            // With no house view open, the refresh is skipped, but the parameters are still
            // cleared.
            if (view != null)
            {
                view.UpdateRooms();
            }

            gameViewModel.ClearParameter("_X");
            gameViewModel.ClearParameter("_Y");

            // An already-completed task is returned because no awaited work is done.
            return Task.FromResult(true);
        }
	}
}
