using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Localised texts, looked up by id and tag.
	/// </summary>
	[DataContract]
	public class Language
	{
		[DataMember(EmitDefaultValue = false)]
		public List<Key> Keys { get; set; }
	}
}
