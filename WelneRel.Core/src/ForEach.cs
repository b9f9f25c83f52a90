using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// A setter that runs its inner Setters once for each child of the element its Target
    /// resolves to, with the setters re-parented to that child.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Setter))]
    [KnownType(typeof(ForEach))]
    [KnownType(typeof(While))]
    public class ForEach : Setter
    {
        private List<Setter> _setters;

        [DataMember(EmitDefaultValue = false)]
        public List<Setter> Setters
        {
            get { return _setters ?? (_setters = new List<Setter>(1)); }
            set { _setters = value; }
        }

        /// <summary>
        /// Copies Id, Target, restrictions and setters, like While.
        /// </summary>
        public override Object Clone()
        {
            var c = new ForEach
            {
                Id = Id,
                Target = Target.CloneIfNeeded(),
            };

            if (_restrictions != null)
            {
                c._restrictions = _restrictions.Select(t => t.Clone() as Condition).ToList();
            }

            if (_setters != null)
            {
                c._setters = _setters.Select(t => t.Clone() as Setter).ToList();
            }

            return c;
        }

        public override void Dispose()
        {
            if (_setters != null)
            {
                foreach (var s in _setters)
                {
                    s.Dispose();
                }
            }
            base.Dispose();
        }
    }
}
