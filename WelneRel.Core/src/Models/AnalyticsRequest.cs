/*
 * Serializable batch of analytics events plus the sending device's info; a null or empty Events
 * list is left out through ShouldSerializeEvents.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class AnalyticsRequest
	{
		[DataMember(EmitDefaultValue = false)]
		public List<AnalyticsEvent> Events { get; set; }

		public bool ShouldSerializeEvents()
		{
			return Events != null && Events.Count > 0;
		}

		[DataMember(EmitDefaultValue = false)]
		public DeviceInfo Device { get; set; }
	}
}
