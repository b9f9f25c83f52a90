/*
 * Persistence snapshot of an element. The constructor copies an Element's identity, flags, display
 * format and value, infers or applies its data type and converts the value to match, and wraps its
 * actions and triggers in state records. Child states live in Elements, but only those not marked
 * in-memory are written out. Clone deep-copies the nested lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

using System.Runtime.Serialization;
using System.Linq;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Lists the runtime types that may sit in the object-typed Value and AggegratorId fields, so
    /// DataContractSerializer can write and read them.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GuidValue))]
    [KnownType(typeof(SelfValue))]
    [KnownType(typeof(ExistsValue))]
    [KnownType(typeof(NowValue))]
    [KnownType(typeof(ResourceState))]
    [KnownType(typeof(RandomValue))]
    [KnownType(typeof(StringValue))]
    [KnownType(typeof(IsRunningOnValue))]
    [KnownType(typeof(ExpressionValue))]
    [KnownType(typeof(AggregatorIdValue))]
    [KnownType(typeof(QueueState))]
    [KnownType(typeof(TargetValue))]
    public class ElementState : BaseState
    {                
        [DataMember(EmitDefaultValue = false)]
        public bool IsIndexed;

        [DataMember(EmitDefaultValue = false)]
        public bool IsLazy;

        /// <summary>
        /// Set for read-only or temporary elements; such children are left out of
        /// SerializedElements.
        /// </summary>
        [IgnoreDataMember]
        internal bool InMemoryOnly;

        [DataMember(EmitDefaultValue = false)]
        public object AggegratorId;

        [DataMember(EmitDefaultValue = false)]
        public DataType DataType;
        
        [IgnoreDataMember]
        public List<ElementState> Elements;

        /// <summary>
        /// Written under the name Elements in place of the ignored field: yields a filtered copy
        /// without in-memory children, or null when there are no children so EmitDefaultValue drops
        /// it; setting it replaces Elements directly.
        /// </summary>
        [DataMember(Name = "Elements", EmitDefaultValue = false)]
        public List<ElementState> SerializedElements
        {
            get
            {
                if (Elements != null && Elements.Count > 0)
                {
                    return new List<ElementState>(Elements.Where(e => !e.InMemoryOnly));
                }
                return null;
            }
            set { Elements = value; }
        }

        /// <summary>
        /// Json.NET calls this by naming convention; it also covers children that are all
        /// in-memory, where the getter would return an empty list rather than null.
        /// </summary>
        public bool ShouldSerializeSerializedElements()
        {
            return Elements != null && Elements.Count(e => !e.InMemoryOnly) > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<ActionState> Actions;

        [DataMember(EmitDefaultValue = false)]
        public List<TriggerState> Triggers;

        [DataMember(EmitDefaultValue = false)]
        [JsonConverter(typeof(IntConverter))]
        public object Value;

        [DataMember(EmitDefaultValue = false)]
        public DisplayFormat DisplayFormat;

        [IgnoreDataMember]
        public bool ShouldLookupDisplayFormat;

        public ElementState(Element element)
        {
            Id = element.Id;
            AggegratorId = element.AggregatorId;
            InMemoryOnly = element.IsReadonly || element.IsTemporary;            
            IsIndexed = element.IsIndexed;
            IsLazy = element.IsLazy;
            DisplayFormat = element.DisplayFormat;

            // Without an explicit type, a string that does not parse as an integer makes the
            // element a String; anything else, including a numeric string or a non-string value,
            // is treated as Integer. Example: "abc" gives String, "42" gives Integer.
            var str = element.Value as string;
            if (!element.DataType.HasValue)
            {
                if (str != null && str.ToNullableInt() == null)
                    DataType = DataType.String;
                else
                    DataType = DataType.Integer;
            }
            else
            {
                DataType = element.DataType.Value;
            }

            // Strings are parsed into the chosen type and non-string values kept as they are; a
            // null Integer value becomes 0, and data types not listed leave Value null.
            switch (DataType)
            {
                case DataType.Integer:
                    Value = str != null ? str.ToInt() : (element.Value ?? 0);
                    break;
                case DataType.String:
					Value = element.Value;
                    break;
                case DataType.Bool:
					Value = str != null ? str.ToBool() : element.Value;
                    break;
                case DataType.Time:
					Value = str != null ? str.ToTimeSpan() : element.Value;
                    break;
                case DataType.DateTime:
					Value = str != null ? str.ToDateTime() : element.Value;
                    break;
            }

            // Actions and triggers are wrapped only when the element reports it would serialize
            // them; otherwise the lists stay null and are omitted.
            if(element.ShouldSerializeActions())
            {
                Actions = new List<ActionState>(element.Actions.Count);
                for (var i=0;i<element.Actions.Count;i++)
                {
                    Actions.Add(new ActionState(element.Actions[i]));
                }
            }

            if (element.ShouldSerializeTriggers())
            {
                Triggers = new List<TriggerState>(element.Triggers.Count);
                Trigger t;
                for (var i = 0; i < element.Triggers.Count; i++)
                {
                    t = element.Triggers[i];
                    // Triggers without an Id are named on the source Trigger itself by one-based
                    // position, e.g. the third becomes Trigger-3, so the element and its state
                    // carry the same Id.
                    if (string.IsNullOrEmpty(t.Id))
                        t.Id = "Trigger-" + (i + 1);
                    Triggers.Add(new TriggerState(t));
                }
            }
        }

        public ElementState() {}

        public bool ShouldSerializeActions()
		{
            return Actions != null && Actions.Count > 0;
		}

        public bool ShouldSerializeTriggers()
		{
            return Triggers != null && Triggers.Count > 0;
		}               

        /// <summary>
        /// Passes the object-typed AggegratorId and Value through CloneIfNeeded and clones each
        /// child, action and trigger through its own Clone, so the new lists share no entries with
        /// the original.
        /// </summary>
        public override object Clone()
        {
            var state = new ElementState()
            {
                Id = this.Id,                
                IsIndexed = this.IsIndexed,
                IsLazy = this.IsLazy,                
                DataType = this.DataType,
                DisplayFormat = this.DisplayFormat,
                AggegratorId = this.AggegratorId.CloneIfNeeded(),                
                Value = this.Value.CloneIfNeeded()
            };

            if (Elements != null)
                state.Elements = new System.Collections.Generic.List<ElementState>(Elements.Select(e => e.Clone() as ElementState));
            if (Actions != null)
                state.Actions = new System.Collections.Generic.List<ActionState>(Actions.Select(a => a.Clone() as ActionState));
            if (Triggers != null)
                state.Triggers = new System.Collections.Generic.List<TriggerState>(Triggers.Select(t => t.Clone() as TriggerState));
            return state;
        }
    }
}
