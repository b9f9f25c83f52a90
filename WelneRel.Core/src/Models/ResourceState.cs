/*
 * Element snapshot extended with a resource's production and bounds settings: output rate,
 * duration and cap, minimum and maximum, natural direction, and when it last accumulated. The
 * constructor fills the base element fields first and then copies these settings from the
 * Resource; LastAccumulated is not taken from it. Clone builds a ResourceState of its own and
 * deep-copies the nested element, action and trigger lists.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Repeats the runtime types listed on ElementState for the object-typed fields.
    /// </summary>
    [DataContract]
    [KnownType(typeof(IsRunningOnValue))]
    [KnownType(typeof(ResourceState))]
    [KnownType(typeof(AggregatorIdValue))]
    [KnownType(typeof(StringValue))]
    [KnownType(typeof(ExpressionValue))]
    [KnownType(typeof(RandomValue))]
    [KnownType(typeof(SelfValue))]
    [KnownType(typeof(ExistsValue))]
    [KnownType(typeof(TargetValue))]
    [KnownType(typeof(QueueState))]
    [KnownType(typeof(GuidValue))]
    [KnownType(typeof(NowValue))]
    public class ResourceState : ElementState
    {
        [DataMember(EmitDefaultValue = false)]
        public int? OutputRate;
        /// <summary>
        /// Non-nullable, so a zero duration is left out on output and reads back as zero.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public TimeSpan OutputDuration;
        [DataMember(EmitDefaultValue = false)]
        public int? OutputMax;
        [DataMember(EmitDefaultValue = false)]
        public int? Min;
        [DataMember(EmitDefaultValue = false)]
        public int? Max;
        [DataMember(EmitDefaultValue = false)]
	    public NaturalDirection? NaturalDirection;
        [DataMember(EmitDefaultValue = false)]
        public DateTime? LastAccumulated;

        /// <summary>
        /// Requires a non-null resource; base(resource) runs first, deriving DataType and Value and
        /// wrapping actions and triggers.
        /// </summary>
        public ResourceState(Resource resource) : base(resource)
        {
            OutputRate = resource.OutputRate;
            OutputDuration = resource.OutputDuration;
            OutputMax = resource.OutputMax;
            Min = resource.Min;
            Max = resource.Max;
            NaturalDirection = resource.NaturalDirection;
        }

        public ResourceState()
        {
        }

        /// <summary>
        /// Overrides the base clone so the copy keeps the ResourceState type and its resource
        /// fields.
        /// </summary>
        public override object Clone()
        {
            var state = new ResourceState()
            {
                Id = this.Id,
                DataType = this.DataType,
                OutputRate = this.OutputRate,
                OutputDuration = this.OutputDuration,
                OutputMax = this.OutputMax,
                Min = this.Min,
                Max = this.Max,
                NaturalDirection = this.NaturalDirection,
                LastAccumulated = this.LastAccumulated,
                AggegratorId = this.AggegratorId.CloneIfNeeded(),
                Value = this.Value.CloneIfNeeded()
            };

            if (this.Elements != null)
                state.Elements = new System.Collections.Generic.List<ElementState>(Elements.Select(e => e.Clone() as ElementState));
            if (this.Actions != null)
                state.Actions = new System.Collections.Generic.List<ActionState>(Actions.Select(a => a.Clone() as ActionState));
            if (this.Triggers != null)
                state.Triggers = new System.Collections.Generic.List<TriggerState>(Triggers.Select(t => t.Clone() as TriggerState));

            return state;
        }
    }
}
