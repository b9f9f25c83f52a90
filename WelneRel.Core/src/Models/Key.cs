using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// One text. With Parameters, Value is a string.Format pattern whose slots are filled in
	/// order.
	/// </summary>
	[DataContract]
	public class Key
	{
		[DataMember(EmitDefaultValue = false)]
		public string Id { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Tag { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Value { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public List<KeyParameter> Parameters { get; set; }

		public bool ShouldSerializeParameters()
		{
			return Parameters != null && Parameters.Count > 0;
		}
	}
}
