/*
 * One friend match result: a username and its social network id.
 */
namespace WelneRel.Core.Models
{
	using System.Runtime.Serialization;

	[DataContract]
	public class FriendMatch
	{
		[DataMember(EmitDefaultValue=false)]
		public string Username { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string SocialNetworkId { get; set; }
	}
}
