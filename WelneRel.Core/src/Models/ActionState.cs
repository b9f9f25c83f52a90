/*
 * Serializable enabled/disabled record for an action, keyed by the action's Id and optionally
 * carrying an OriginalPath; the live Action link is held in memory only.
 */
using System;

using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class ActionState : BaseState
    {
        [IgnoreDataMember]
        internal Action Action;

        /// <summary>
        /// Stored inverted so that an enabled action writes nothing for this field; IsEnabled reads
        /// and writes it through negation.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsDisabled;

        [DataMember(EmitDefaultValue = false)]
        public string OriginalPath;

        public ActionState() {}

        public ActionState(Action action)
        {
            this.Action = action;
            Id = action.Id;
            IsEnabled = action.IsEnabled;
        }

        [IgnoreDataMember]
        public bool IsEnabled
        {
            get { return !IsDisabled; }
            set { IsDisabled = !value; }
        }

        public override object Clone()
        {
            var state = new ActionState()
            {
                Id = this.Id,
                IsDisabled = this.IsDisabled,
                OriginalPath = this.OriginalPath
            };

            return state;
        }
    }
}
