/*
 * Serializable step that writes a value to a target under optional restriction conditions. It
 * carries the operation, target and set ids, the value, an external id, an aggregator path and an
 * optional data type. Restrictions are created empty on first read and serialized only when
 * non-empty. Clone deep-copies the held objects and each restriction. Dispose releases the same
 * objects before delegating to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    [DataContract]
    [KnownType(typeof(Condition))]
    [KnownType(typeof(Or))]
    public class Setter : Targetable
    {
        protected List<Condition> _restrictions;

        [DataMember(EmitDefaultValue = false)]
        public object ExternalId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object AggregatorPath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Operation Operation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object SetId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DataType? DataType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<Condition> Restrictions
        {
            // Reading this property allocates an empty list. Code that must tell untouched from
            // empty, as ShouldSerializeRestrictions and Clone do, checks _restrictions directly.
            get { return _restrictions ?? (_restrictions = new List<Condition>(0)); }
            set { _restrictions = value; }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern that Json.NET honors, so a never-read or
        /// empty list is left out of the output.
        /// </summary>
        public bool ShouldSerializeRestrictions()
        {
            return _restrictions != null && _restrictions.Count > 0;
        }

        [IgnoreDataMember]
        public bool IsExternal { get { return Operation == WelneRel.Core.Operation.Run && ExternalId != null; } }

        public override Object Clone()
        {
            var c = new Setter
            {
                Id = Id,
                Operation = Operation,
                Target = Target.CloneIfNeeded(),
                SetId = SetId.CloneIfNeeded(),
                Value = Value.CloneIfNeeded(),
                ExternalId = ExternalId.CloneIfNeeded(),
                AggregatorPath = AggregatorPath.CloneIfNeeded(),
                DataType = DataType,
            };

            if (_restrictions != null)
            {
                c._restrictions = _restrictions.Select(t => t.Clone() as Condition).ToList();
            }

            return c;
        }

        /// <summary>
        /// Example: Target set and Id empty gives the target's text; Id only gives the Id; both
        /// give "Target=t, Id=x"; neither gives an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Target != null && String.IsNullOrEmpty(Id)) return Target.ToString();
            if (Target == null && !String.IsNullOrEmpty(Id)) return Id;
            if (Target != null && !String.IsNullOrEmpty(Id)) return String.Format("Target={0}, Id={1}", Target, Id);
            return String.Empty;
        }

        /// <summary>
        /// Owned values are released first, then each restriction, and base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            ExternalId.DisposeIfNeeded();
            SetId.DisposeIfNeeded();
            Value.DisposeIfNeeded();
            AggregatorPath.DisposeIfNeeded();

            if(_restrictions!=null)
            {
                foreach (var r in _restrictions)
                {
                    r.Dispose();
                }
            }

            base.Dispose();
        }
    }
}
