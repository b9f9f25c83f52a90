/*
 * Queue serializes its six settings by data contract and clones itself: Clone builds a new Queue
 * with the same settings, then hands it to the base CopyTo with the isReadonly choice passed on.
 */
using System.Runtime.Serialization;

namespace WelneRel.Core
{
    /// <summary>
    /// Definition of a queue of timed actions; its settings are copied into QueueState.
    /// </summary>
    [DataContract]
    public class Queue : Element
    {
        /// <summary>
        /// EmitDefaultValue false leaves zero values out, so Parallel, a Limit of 0 or a false flag
        /// is not written and reads back as the default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public QueueType Type { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int Limit { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ApplyType ApplyType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public NotificationType NotificationType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool NotificationsDisabled { get; set; }

        public override Element Clone(bool? isReadonly)
        {
            var q = new Queue
            {
                Type = Type,
                Limit = Limit,
                ApplyType = ApplyType,
                NotificationType = NotificationType,
                Reason = Reason,
                NotificationsDisabled = NotificationsDisabled,
            };
            CopyTo(q, isReadonly);
            return q;
        }
    }
}
