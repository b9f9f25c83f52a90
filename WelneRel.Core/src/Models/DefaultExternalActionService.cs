/*
 * External action runner that does nothing and returns an already completed task for any game,
 * setter and parameters.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	public class DefaultExternalActionService : IExternalActionService
	{
		public Task Run(GameViewModel gameViewModel, Setter setter, Dictionary<string, ParameterValue> parameters)
		{
			return Task.FromResult(true);
		}
	}
}
