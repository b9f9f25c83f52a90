using System;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// A cost: the Target must be at least Value, is spent when the action runs and is refunded
    /// on cancel unless CancelAction is Penalty.
    /// </summary>
    [DataContract]
    public class Requirement : Targetable
    {
        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CancelAction CancelAction { get; set; }

        public override object Clone()
        {
            return new Requirement
            {
                Target = Target.CloneIfNeeded(),
                Value = Value.CloneIfNeeded(),
                Reason = Reason,
                CancelAction = CancelAction,
            };
        }

        public override void Dispose()
        {
            Value.DisposeIfNeeded();
            base.Dispose();
        }
    }
}
