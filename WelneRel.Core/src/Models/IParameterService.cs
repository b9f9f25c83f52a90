using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Checks action inputs; a null Reason means valid.
	/// </summary>
	public interface IParameterService
	{
		Task<Reason> Validate(ActionViewModel action, Dictionary<string, ParameterValue> parameters);
		Task<Reason> Validate(string uniqueId, string uniquePath, string parameterName, string text);
	}
}
