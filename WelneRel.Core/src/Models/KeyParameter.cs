using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// A slot of a Key: the value at Path, looked up from the caller's element. With Localize the
	/// value is used as a key id (with Tag) and looked up again.
	/// </summary>
	[DataContract]
	public class KeyParameter
	{
		[DataMember(EmitDefaultValue = false)]
		public string Path { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool Localize { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Tag { get; set; }
	}
}
