/*
 * Defines a data-contract element that carries an integer value with optional bounds and output
 * settings, and can make a deep copy of itself. The constructor presets the data type to integer
 * and the output duration to one second. Clone copies the scalar settings and clones the
 * aggregator id and value where needed. It also rebuilds the child element, action and trigger
 * lists, so the copy holds new lists rather than the original's.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// Resources represent a numeric value for a Resource.
    /// </summary>
    [DataContract]
    public class Resource : Element
    {
        public Resource()
        {
            DataType = WelneRel.Core.DataType.Integer;
            OutputDuration = TimeSpan.FromSeconds(1);
        }

        [DataMember(EmitDefaultValue = false)]
        public int? Min { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int? Max { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int? OutputRate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public TimeSpan OutputDuration { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int? OutputMax { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public NaturalDirection NaturalDirection { get; set; }

        /// <summary>
        /// A non-null isReadonly sets the flag on the copy and is passed to each child element's
        /// Clone. Null keeps this element's own flag.
        /// </summary>
        public override Element Clone(bool? isReadonly)
        {
            var e = new Resource
            {
                Id = Id,
                Inherits = Inherits,
                IsAbstract = IsAbstract,
                IsReadonly = isReadonly ?? IsReadonly,
                IsTemporary = IsTemporary,
                IsAggregator = IsAggregator,
                IsIndexed = IsIndexed,
                IsLazy = IsLazy,

                DataType = DataType,
                AggregatorId = AggregatorId.CloneIfNeeded(),
                Value = Value.CloneIfNeeded(),
                Min = Min,
                Max = Max,
                OutputRate = OutputRate,
                OutputDuration = OutputDuration,
                OutputMax = OutputMax,
                NaturalDirection = NaturalDirection,
            };

            // Null lists are left null on the copy, so it keeps the original's unallocated state
            // instead of gaining empty lists.
            if (_elements != null)
            {
                e._elements = _elements.Select(e1 => e1.Clone(isReadonly)).ToList();
            }

            if (_actions != null)
            {
                // The as cast yields null for any clone that is not an Action, so such an entry
                // becomes null in the copied list.
                e._actions = _actions.Select(a => a.Clone() as Action).ToList();
            }

            if(_triggers!=null)
            {
                e._triggers = _triggers.Select(t => t.Clone() as Trigger).ToList();
            }

            return e;
        }
    }
}
