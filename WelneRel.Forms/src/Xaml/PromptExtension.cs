using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Asks the player to confirm, with the localized Title as the question; Command runs only
	/// when the player says yes.
	/// </summary>
	public class PromptExtension : AsyncCommand
	{
		public string Title { get; set; }

		protected override async Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
		{
			var confirmed = await Application.Current.MainPage.DisplayAlert(Title?.Localize(), null, "Yes".Localize(), "No".Localize());
			// A declined prompt ends the command chain as a failed step does.
			if (!confirmed)
				throw new ReasonException(new Reason("Declined: " + Title));
		}
	}
}
