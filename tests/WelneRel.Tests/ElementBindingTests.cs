/*
 * Opens the Stadium from the places screen and checks the locker room's schedule, then builds a
 * cell from the list's template keyed "3" and binds it to schedule game 3 and then game 1. The
 * test passes only if the game label follows the new binding context each time.
 */
using System.Linq;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;
using Xamarin.Forms;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// Element bindings that code-built rows make with no provider ("This.*" against the row).
	/// </summary>
	public class ElementBindingTests
	{
		[Fact]
		public void CodeBuiltRowsShowTheirOwnRowAndFollowItsContext()
		{
			using var host = FormsHost.OnPlaces();
			host.Tap("Stadium");
			host.RunUntil(() => host.Fragment is LockerRoomFragment && host.Describe().Contains("SEASON 1 SCHEDULE"));
			var screen = host.Describe();
			Assert.Contains("label: DRAGONS vs TITANS", screen);
			Assert.Contains("row: GAME 3 WOLVES vs DRAGONS", screen);
			Assert.Contains("row: GAME 4 DRAGONS vs KINGS UNLOCKS AT 5 FANS", screen);

			// A recycled cell of the coming-game template is handed another game.
			var texts = host.Invoke(() =>
			{
				var list = host.Find<ListView>().Single();
				// The cell is created straight from the template and is not part of the list, so
				// only the contexts set below feed its label.
				var cell = (ViewCell)((DataTemplate)list.Resources["3"]).CreateContent();
				string Text()
				{
					// The game label is the first label under the cell's layouts whose text
					// contains " vs".
					var label = cell.View.LogicalChildren.OfType<Layout>().SelectMany(l => l.Children).OfType<Label>().First(l => l.Text?.Contains(" vs") == true);
					return label.Text;
				}
				cell.BindingContext = host.Game.Resolver.Lookup<ElementViewModel>("Player.System.LockerRoom.PvE.Schedule.3");
				var first = Text();
				// The same cell gets a new context; if the label kept its old binding, it would
				// still read "WOLVES vs DRAGONS".
				cell.BindingContext = host.Game.Resolver.Lookup<ElementViewModel>("Player.System.LockerRoom.PvE.Schedule.1");
				return (first, Text());
			});
			Assert.Equal(("WOLVES vs DRAGONS", "DRAGONS vs COMETS"), texts);
		}
	}
}
