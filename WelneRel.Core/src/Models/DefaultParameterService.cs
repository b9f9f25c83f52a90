/*
 * Parameter validation service whose two Validate overloads both return a completed task holding a
 * null Reason, whatever action, parameters or text they get.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelneRel.Core.Models
{
	public class DefaultParameterService : IParameterService
	{
		public Task<Reason> Validate(WelneRel.Core.ViewModels.ActionViewModel action, Dictionary<string, ParameterValue> parameters)
		{
			return Task.FromResult((Reason)null);
		}

		public Task<Reason> Validate(string uniqueId, string uniquePath, string parameterName, string text)
		{
			return Task.FromResult((Reason)null);
		}
	}
}
