using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Tokens are registered and unregistered asynchronously, and Initialize takes the game view
	/// model.
	/// </summary>
	public interface IRemoteNotifications
	{
		void Initialize(GameViewModel gameViewModel);
		Task RegisterToken(string token);
		Task UnregisterToken(string token);
	}
}
