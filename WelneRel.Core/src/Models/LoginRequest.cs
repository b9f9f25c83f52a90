using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Body of the new user, login and state requests. Password is sent only for a new user.
	/// </summary>
	[DataContract]
	public class LoginRequest
	{
		[DataMember(EmitDefaultValue = false)]
		public DeviceInfo Device { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public List<AnalyticsEvent> Events { get; set; }

		public bool ShouldSerializeEvents()
		{
			return Events != null && Events.Count > 0;
		}

		[DataMember(EmitDefaultValue = false)]
		public string Password { get; set; }
	}
}
