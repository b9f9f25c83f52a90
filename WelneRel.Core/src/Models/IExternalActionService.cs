using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Runs a setter whose ExternalId names work done outside the game rules.
	/// </summary>
	public interface IExternalActionService
	{
		Task Run(GameViewModel gameViewModel, Setter setter, Dictionary<string, ParameterValue> parameters);
	}
}
