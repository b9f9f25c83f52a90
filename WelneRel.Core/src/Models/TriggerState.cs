using System;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Per-trigger save-state, like ActionState: only the disabled flag and the definition path.
    /// </summary>
    [DataContract]
    public class TriggerState : BaseState
    {
        /// <summary>
        /// Runtime link to the definition; not serialized and not cloned.
        /// </summary>
        [IgnoreDataMember]
        internal Trigger Trigger;

        [DataMember(EmitDefaultValue = false)]
        public bool IsDisabled;

        [DataMember(EmitDefaultValue = false)]
        public string OriginalPath;

        public TriggerState() {}

        public TriggerState(Trigger trigger)
        {
            this.Trigger = trigger;
            Id = trigger.Id;
            IsEnabled = trigger.IsEnabled;
        }

        [IgnoreDataMember]
        public bool IsEnabled
        {
            get { return !IsDisabled; }
            set { IsDisabled = !value; }
        }

        public override object Clone()
        {
            return new TriggerState()
            {
                Id = this.Id,
                IsDisabled = this.IsDisabled,
                OriginalPath = this.OriginalPath
            };
        }
    }
}
