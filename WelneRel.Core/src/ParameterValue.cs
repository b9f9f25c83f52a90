using System.Runtime.Serialization;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Core
{
    /// <summary>
    /// Runtime parameter passed to actions, expressions and the server. A Target (such as a
    /// TargetValue pointing at an element) is calculated on each lookup and wins over Value.
    /// </summary>
    [DataContract]
    public class ParameterValue
    {
        [DataMember(EmitDefaultValue = false)]
        public DataType DataType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ComputedValue Target { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsReadonly { get; set; }

        public ParameterValue Clone()
        {
            return new ParameterValue
            {
                DataType = DataType,
                Value = Value.CloneIfNeeded(),
                Target = Target.CloneIfNeeded() as ComputedValue,
                IsReadonly = IsReadonly,
            };
        }
    }
}
