using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// In-app purchase receipt, passed as the value of an action's purchase parameter.
	/// </summary>
	[DataContract]
	public class Receipt
	{
		[DataMember(EmitDefaultValue = false)]
		public string Id { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Store { get; set; }
	}
}
