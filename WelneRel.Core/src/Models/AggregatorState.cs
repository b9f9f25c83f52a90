/*
 * Element state for an aggregator that adds an ExternalId and deep-clones its child elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class AggregatorState : ElementState
	{
		[DataMember(EmitDefaultValue = false)]
		public string ExternalId;

		public AggregatorState()
		{
		}

		/// <summary>
		/// Shares the given state's Elements list instead of copying it, and leaves ExternalId
		/// unset.
		/// </summary>
		public AggregatorState(ElementState state)
		{
			Id = state.Id;
			Elements = state.Elements;
		}

		public override object Clone()
		{
			var clone = new AggregatorState
			{
				Id = Id,
				ExternalId = ExternalId
			};
			if (Elements != null)
			{
				clone.Elements = new List<ElementState>(Elements.Select(e => e.Clone() as ElementState));
			}
			return clone;
		}
	}
}
