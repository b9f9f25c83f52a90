/*
 * Serializable analytics record made of identity and timing fields, segment data and crash
 * details; default values and empty dictionaries are left out of the output.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class AnalyticsEvent
	{
		public AnalyticsEvent() { }

		/// <summary>
		/// Stamps Time with the current UTC time, so events built this way record when they were
		/// created.
		/// </summary>
		public AnalyticsEvent(AnalyticsEventType type, string deviceId)
		{
			Type = type;
			DeviceId = deviceId;
			Time = DateTime.UtcNow;
		}

		[DataMember(EmitDefaultValue = false)]
		public string DeviceId { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public string ClientAddress { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public AnalyticsEventType Type { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }
		/// <summary>
		/// Because EmitDefaultValue is false, an Amount of 0, a zero Duration and a default Time
		/// are omitted.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public double Amount { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public TimeSpan Duration { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public DateTime Time { get; set; }
		// Segments
		[DataMember(EmitDefaultValue = false)]
		public Dictionary<string, string> Segments { get; set; } = new Dictionary<string, string>(0);

		/// <summary>
		/// Segments starts as an empty dictionary, so callers can add to it without a null check;
		/// this method still leaves it out while it is empty.
		/// </summary>
		public bool ShouldSerializeSegments()
		{
			return Segments != null && Segments.Count > 0;
		}

		// Crash
		[DataMember(EmitDefaultValue = false)]
		public string Message { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public string Stacktrace { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public Dictionary<string, string> UserDetails { get; set; }

		/// <summary>
		/// UserDetails has no initial value, so it is omitted both when it is null and when it is
		/// empty.
		/// </summary>
		public bool ShouldSerializeUserDetails()
		{
			return UserDetails != null && UserDetails.Count > 0;
		}
	}
}
