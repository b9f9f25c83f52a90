/*
 * Data contract naming a social network and the friend ids sent for matching.
 */
namespace WelneRel.Core.Models
{
	using System.Runtime.Serialization;

	[DataContract]
	public class FriendsRequest
	{
		[DataMember(EmitDefaultValue=false)]
		public SocialNetwork Network { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string[] Friends { get; set; }
	}
}
