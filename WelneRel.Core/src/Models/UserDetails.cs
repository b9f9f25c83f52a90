/*
 * Serializable user profile: display name, picture, username and free-form string pairs in Custom.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class UserDetails
	{
		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Picture { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }

        /// <summary>
        /// Starts empty rather than null; Json.NET skips it through ShouldSerializeCustom when it
        /// is null or empty.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
		public Dictionary<string, string> Custom { get; set; } = new Dictionary<string, string>();

		public bool ShouldSerializeCustom()
		{
            return Custom != null && Custom.Count > 0;
		}
    }
}
