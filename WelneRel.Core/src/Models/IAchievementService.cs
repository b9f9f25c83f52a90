using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// The service receives the game view model through Initialize.
	/// </summary>
	public interface IAchievementService
	{
		void Initialize(GameViewModel gameViewModel);
	}
}
