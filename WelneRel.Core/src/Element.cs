using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// Node of the game definition tree. Member names and order match what Json.ToElement reads:
    /// IsLazy and IsAggregator come before Elements, Actions and Triggers.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Resource))]
    [KnownType(typeof(Queue))]
    public class Element : ICloneable
    {
        internal List<Element> _elements;
        internal List<Action> _actions;
        internal List<Trigger> _triggers;

        [DataMember(EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DataType? DataType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Inherits { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsAbstract { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsReadonly { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsTemporary { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsAggregator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsRealtime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool DisableEvents { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsIndexed { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsLazy { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object AggregatorId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DisplayFormat DisplayFormat { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Segment { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<Element> Elements
        {
            // Reading creates an empty list; the ShouldSerialize methods read the fields instead.
            get { return _elements ?? (_elements = new List<Element>(0)); }
            set { _elements = value; }
        }

        public bool ShouldSerializeElements()
        {
            return _elements != null && _elements.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Action> Actions
        {
            get { return _actions ?? (_actions = new List<Action>(0)); }
            set { _actions = value; }
        }

        public bool ShouldSerializeActions()
        {
            return _actions != null && _actions.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Trigger> Triggers
        {
            get { return _triggers ?? (_triggers = new List<Trigger>(0)); }
            set { _triggers = value; }
        }

        public bool ShouldSerializeTriggers()
        {
            return _triggers != null && _triggers.Count > 0;
        }

        /// <summary>
        /// Set once TargetResolver has merged the Inherits ancestor into this element.
        /// </summary>
        [IgnoreDataMember]
        public bool IsInheritsCalculated { get; set; }

        /// <summary>
        /// Where a lazy element starts in the definition text, so LoadLazyElement can come back to it.
        /// </summary>
        [IgnoreDataMember]
        public int? LineNumber { get; set; }

        [IgnoreDataMember]
        public int? LinePosition { get; set; }

        public object Clone()
        {
            return Clone(null);
        }

        /// <summary>
        /// Deep copy; child lists are copied only when present, and a non-null isReadonly is
        /// applied to the whole cloned subtree.
        /// </summary>
        public virtual Element Clone(bool? isReadonly)
        {
            var e = new Element();
            CopyTo(e, isReadonly);
            return e;
        }

        /// <summary>
        /// Copies the fields of Element into a new instance made by a subclass.
        /// </summary>
        protected void CopyTo(Element e, bool? isReadonly)
        {
            e.Id = Id;
            e.DataType = DataType;
            e.Inherits = Inherits;
            e.IsAbstract = IsAbstract;
            e.IsReadonly = isReadonly ?? IsReadonly;
            e.IsTemporary = IsTemporary;
            e.IsAggregator = IsAggregator;
            e.IsRealtime = IsRealtime;
            e.DisableEvents = DisableEvents;
            e.IsIndexed = IsIndexed;
            e.IsLazy = IsLazy;
            e.AggregatorId = AggregatorId.CloneIfNeeded();
            e.DisplayFormat = DisplayFormat;
            e.Value = Value.CloneIfNeeded();
            e.Segment = Segment;
            e.LineNumber = LineNumber;
            e.LinePosition = LinePosition;

            if (_elements != null)
                e._elements = _elements.Select(c => c.Clone(isReadonly)).ToList();
            if (_actions != null)
                e._actions = _actions.Select(a => a.Clone() as Action).ToList();
            if (_triggers != null)
                e._triggers = _triggers.Select(t => t.Clone() as Trigger).ToList();
        }
    }
}
