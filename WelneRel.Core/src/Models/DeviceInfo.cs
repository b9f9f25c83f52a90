/*
 * Carries text descriptors of a client device and app (version, carrier, density, id, name,
 * locale, maker, OS, OS version, resolution, store) as a data contract, and EmitDefaultValue=false
 * leaves null properties out of serialized output.
 */
namespace WelneRel.Core.Models
{
	using System.Runtime.Serialization;

	[DataContract]
	public class DeviceInfo
	{
		/// <summary>
		/// Every member is a plain string, so values such as resolution or density travel as text
		/// and are not parsed here.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		public string AppVersion { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Carrier { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Density { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Id { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Name { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Locale { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Manufacturer { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string OS { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string OSVersion { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Resolution { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Store { get; set; }
	}
}
