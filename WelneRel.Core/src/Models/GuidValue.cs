/*
 * Computed value that yields a new Guid from the owning game's random source, or null without a
 * parent; Clone returns the same instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class GuidValue : ComputedValue
    {
        public override object Calculate(Dictionary<string, ParameterValue> parameters = null)
        {
            return Parent?.Game.Random.NewGuid();
        }

        public override object Clone()
        {
            return this;
        }
    }
}
