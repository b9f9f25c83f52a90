/*
 * A computed value whose result is its own Parent, or null when none is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class SelfValue : ComputedValue
    {
        public override object Calculate(Dictionary<string, ParameterValue> parameters)
        {
            return this.Parent != null ? this.Parent : null;
        }

        public override object Clone()
        {
            // The clone starts with no Parent.
            return new SelfValue();
        }

        public override string ToString()
        {
            return "{Self}";
        }
    }
}
