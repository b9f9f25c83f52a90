/*
 * Describes one player action as serializable data that can be deep-copied. Each list property
 * creates an empty list in its backing field on first read. Its ShouldSerialize method checks that
 * field directly and is true only when it holds at least one item. IsEnabled reads and writes the
 * stored IsDisabled flag with the opposite value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace WelneRel.Core
{
    /// <summary>
    /// Definition of a player action: parameters, requirements, restrictions, results and an
    /// optional timer.
    /// </summary>
    [DataContract]
    [KnownType(typeof(While))]
    [KnownType(typeof(ForEach))]
    [KnownType(typeof(Or))]
    [KnownType(typeof(Setter))]
    [KnownType(typeof(Condition))]
    public class Action : ICloneable
    {
        /// <summary>
        /// Null until a list property is read or assigned; Clone and the ShouldSerialize methods
        /// use these fields, so they never create lists themselves.
        /// </summary>
        private List<Parameter> _parameters;
        private List<Requirement> _requirements;
        private List<Setter> _results;
        private List<Condition> _restrictions;

        [DataMember(EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Stored inverted so an enabled action saves nothing.
        /// </summary>
        [DataMember(EmitDefaultValue = false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Not serialized; setting IsEnabled to false sets IsDisabled to true, and only IsDisabled
        /// is written.
        /// </summary>
        [IgnoreDataMember]
        public bool IsEnabled { get { return !IsDisabled; } set { IsDisabled = !value; } }

        [DataMember(EmitDefaultValue = false)]
        public bool IsExternalOnly { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Tracking Tracking { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TrackingId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Timer Timer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<Parameter> Parameters
        {
            // The list created on first read is kept, so later reads return the same instance and
            // callers can add to it directly.
            get { return _parameters ?? (_parameters = new List<Parameter>(0)); }
            set { _parameters = value; }
        }

        /// <summary>
        /// An empty list counts the same as a null one; after reading Parameters on a new action
        /// this still returns false.
        /// </summary>
        public bool ShouldSerializeParameters()
        {
            return _parameters != null && _parameters.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Requirement> Requirements
        {
            get { return _requirements ?? (_requirements = new List<Requirement>(0)); }
            set { _requirements = value; }
        }

        public bool ShouldSerializeRequirements()
        {
            return _requirements != null && _requirements.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Setter> Results
        {
            get { return _results ?? (_results = new List<Setter>(0)); }
            set { _results = value; }
        }

        public bool ShouldSerializeResults()
        {
            return _results != null && _results.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Condition> Restrictions
        {
            get { return _restrictions ?? (_restrictions = new List<Condition>(0)); }
            set { _restrictions = value; }
        }

        public bool ShouldSerializeRestrictions()
        {
            return _restrictions != null && _restrictions.Count > 0;
        }

        /// <summary>
        /// Deep copy; lists that were never created stay null.
        /// </summary>
        public object Clone()
        {
            // Timer is cloned when present, while Tracking and TrackingId are assigned without
            // cloning.
            var a = new Action
            {
                Id = Id,
                IsDisabled = IsDisabled,
                IsExternalOnly = IsExternalOnly,
                Tracking = Tracking,
                TrackingId = TrackingId,
                Timer = Timer?.Clone() as Timer,
            };

            // Each item is copied through its own Clone, so the copy gets new lists and changing
            // them leaves the original untouched.
            if (_parameters != null)
                a._parameters = _parameters.Select(p => p.Clone() as Parameter).ToList();
            if (_requirements != null)
                a._requirements = _requirements.Select(r => r.Clone() as Requirement).ToList();
            if (_results != null)
                a._results = _results.Select(r => r.Clone() as Setter).ToList();
            if (_restrictions != null)
                a._restrictions = _restrictions.Select(c => c.Clone() as Condition).ToList();
            return a;
        }
    }
}
