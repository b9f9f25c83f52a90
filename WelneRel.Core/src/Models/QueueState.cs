using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Save-state of a queue: the queued actions plus the settings copied from the definition.
    /// </summary>
    [DataContract]
    public class QueueState : ElementState
    {
        [DataMember(EmitDefaultValue = false)]
        public List<QueuedActionState> Queue;

        [DataMember(EmitDefaultValue = false)]
        public QueueType Type;

        [DataMember(EmitDefaultValue = false)]
        public ApplyType ApplyType;

        /// <summary>
        /// Every member here is left out of the save when it is zero, false or null, and it reads
        /// back as that default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int Limit;

        [DataMember(EmitDefaultValue = false)]
        public NotificationType NotificationType;

        [DataMember(EmitDefaultValue = false)]
        public string Reason;

        [DataMember(EmitDefaultValue = false)]
        public bool NotificationsDisabled;

        /// <summary>
        /// Stored inverted so an enabled queue saves nothing.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsDisabled;

        [DataMember(EmitDefaultValue = false)]
        public string OriginalPath;

        public QueueState()
        {
        }

        /// <summary>
        /// Only the definition's settings are copied. Queue, IsDisabled and OriginalPath keep their
        /// defaults.
        /// </summary>
        public QueueState(Queue queue) : base(queue)
        {
            Type = queue.Type;
            ApplyType = queue.ApplyType;
            Limit = queue.Limit;
            NotificationType = queue.NotificationType;
            Reason = queue.Reason;
            NotificationsDisabled = queue.NotificationsDisabled;
        }

        /// <summary>
        /// Json.NET skips an empty queue the same way as a null one.
        /// </summary>
        public bool ShouldSerializeQueue()
        {
            return Queue != null && Queue.Count > 0;
        }

        /// <summary>
        /// This property is not saved. NotificationsDisabled is stored instead, so the enabled
        /// default writes nothing.
        /// </summary>
        [IgnoreDataMember]
        public bool NotificationsEnabled
        {
            get { return !NotificationsDisabled; }
            set { NotificationsDisabled = !value; }
        }

        [IgnoreDataMember]
        public bool IsEnabled
        {
            get { return !IsDisabled; }
            set { IsDisabled = !value; }
        }

        /// <summary>
        /// Deep copy of children, actions, triggers and queued actions.
        /// </summary>
        public override object Clone()
        {
            // Every member of this class and of ElementState has to be listed here, or Clone drops
            // it.
            var state = new QueueState
            {
                Id = Id,
                IsIndexed = IsIndexed,
                IsLazy = IsLazy,
                DataType = DataType,
                DisplayFormat = DisplayFormat,
                AggegratorId = AggegratorId.CloneIfNeeded(),
                Value = Value.CloneIfNeeded(),
                Type = Type,
                ApplyType = ApplyType,
                Limit = Limit,
                NotificationType = NotificationType,
                Reason = Reason,
                NotificationsDisabled = NotificationsDisabled,
                IsDisabled = IsDisabled,
                OriginalPath = OriginalPath,
            };

            // Lists that are null stay null in the copy rather than becoming empty.
            if (Queue != null)
                state.Queue = Queue.Select(q => q.Clone() as QueuedActionState).ToList();
            if (Elements != null)
                state.Elements = Elements.Select(e => e.Clone() as ElementState).ToList();
            if (Actions != null)
                state.Actions = Actions.Select(a => a.Clone() as ActionState).ToList();
            if (Triggers != null)
                state.Triggers = Triggers.Select(t => t.Clone() as TriggerState).ToList();
            return state;
        }
    }
}
