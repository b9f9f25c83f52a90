using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Evaluates to the current game time (not the wall clock), or null without a parent.
    /// </summary>
    [DataContract]
    public class NowValue : ComputedValue
    {
        public override object Calculate(Dictionary<string, ParameterValue> parameters = null)
        {
            return Parent?.Game.Time;
        }

        public override object Clone()
        {
            return new NowValue();
        }

        public override string ToString()
        {
            return "{Now}";
        }
    }
}
