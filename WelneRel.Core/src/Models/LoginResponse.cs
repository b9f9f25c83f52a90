using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Game is the gzip-compressed definition JSON. State.RootElement may be left out, and a fresh
	/// state is then built from the definition.
	/// </summary>
	[DataContract]
	public class LoginResponse
	{
		[DataMember(EmitDefaultValue = false)]
		public byte[] Game { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public GameState State { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public Language Language { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public ImageAsset[] Images { get; set; }
	}
}
