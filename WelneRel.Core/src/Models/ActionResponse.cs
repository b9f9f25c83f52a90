/*
 * Serializable outcome of an action: a success flag, a Reason and changes keyed by aggregator,
 * each left out of output when false or null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class ActionResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public bool Success { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Reason Reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Dictionary<string, Change> AggregatorChanges { get; set; }
    }
}
