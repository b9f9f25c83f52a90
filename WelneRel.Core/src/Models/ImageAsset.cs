/*
 * Data contract describing an image asset by id, url, revision, width, height and a required flag;
 * zero and false values are omitted when serialized.
 */
namespace WelneRel.Core.Models
{
	using System.Runtime.Serialization;

	[DataContract]
	public class ImageAsset
	{
		[DataMember(EmitDefaultValue=false)]
		public string Id;
		[DataMember(EmitDefaultValue = false)]
		public string Url;
		[DataMember(EmitDefaultValue = false)]
		public string Revision;
		[DataMember(EmitDefaultValue = false)]
		public int Width;
		[DataMember(EmitDefaultValue = false)]
		public int Height;
		[DataMember(EmitDefaultValue=false)]
		public bool Required;
	}
}
