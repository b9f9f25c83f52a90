/*
 * Computed value that returns the game's aggregator instance id through Parent, or null when
 * Parent is unset; parameters are ignored.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class AggregatorIdValue : ComputedValue
	{
		public override object Calculate(Dictionary<string, ParameterValue> parameters = null)
		{
			return Parent?.Game.AggregatorInstanceId;
		}

		/// <summary>
		/// Returns the same instance, so every clone shares it.
		/// </summary>
		public override object Clone()
		{
			return this;
		}
	}
}
