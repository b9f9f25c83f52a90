/*
 * Setter subclass that holds a nested list of setters alongside the inherited restrictions. Clone
 * copies the id, the target, the restrictions and each nested setter through its own virtual
 * Clone. Dispose releases the nested setters before the base Setter cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    [DataContract]
    [KnownType(typeof(Setter))]
    [KnownType(typeof(ForEach))]
    [KnownType(typeof(While))]
    public class While : Setter
    {
        private List<Setter> _setters;

        [DataMember(EmitDefaultValue = false)]
        public List<Setter> Setters
        {
            // Reading Setters creates the list on first read, so it is non-null unless null was
            // assigned.
            get { return _setters ?? (_setters = new List<Setter>(1)); }
            set { _setters = value; }
        }

        public override Object Clone()
        {
            // Only Id, Target, restrictions and nested setters are copied; other Setter properties
            // keep their defaults on the clone.
            var c = new While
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
