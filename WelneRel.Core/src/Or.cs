using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WelneRel.Core
{
    /// <summary>
    /// Holds when any of its Conditions holds.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Condition))]
    [KnownType(typeof(Or))]
    public class Or : Condition
    {
        // Never null: TriggerViewModel reads the field directly.
        internal List<Condition> _conditions = new List<Condition>(0);

        [DataMember(EmitDefaultValue = false)]
        public List<Condition> Conditions
        {
            // A null list set through the setter is replaced by an empty one on the next read.
            get { return _conditions ?? (_conditions = new List<Condition>(0)); }
            set { _conditions = value; }
        }

        public bool ShouldSerializeConditions()
        {
            return _conditions != null && _conditions.Count > 0;
        }

        public override object Clone()
        {
            // Reading Conditions means the copy always gets a list, an empty one when this Or has
            // none.
            return new Or
            {
                Comparison = Comparison,
                Reason = Reason,
                _conditions = Conditions.Select(c => c.Clone() as Condition).ToList(),
            };
        }

        public override void Dispose()
        {
            // The children are disposed before the base, and the list itself is kept.
            foreach (var c in Conditions)
                c.Dispose();
            base.Dispose();
        }

        public override string ToString()
        {
            // Conditions a and b print as "(a or b)", and no conditions print as "()".
            return "(" + string.Join(" or ", Conditions) + ")";
        }
    }
}
