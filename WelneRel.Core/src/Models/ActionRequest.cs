/*
 * Serializable request for one action call: its path, named parameters, random state, optional
 * time, batched analytics events and device info.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
	[DataContract]
	public class ActionRequest
	{
		[DataMember(EmitDefaultValue = false)]
		public string Path { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public Dictionary<string, ParameterValue> Parameters { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public ulong RandomState { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public DateTime? Time { get; set; }
		[DataMember(EmitDefaultValue = false)]
		public List<AnalyticsEvent> Events { get; set; }

		/// <summary>
		/// By Json.NET's ShouldSerialize convention, a null or empty Events list is left out of the
		/// output.
		/// </summary>
		public bool ShouldSerializeEvents()
		{
			return Events != null && Events.Count > 0;
		}

		[DataMember(EmitDefaultValue = false)]
		public DeviceInfo Device { get; set; }
	}
}
