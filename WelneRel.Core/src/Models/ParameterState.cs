/*
 * Serializable record of one named parameter: its Id, data type and value, with defaults omitted
 * on output; Clone passes the value through CloneIfNeeded.
 */
using System;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class ParameterState : ICloneable
    {
        [DataMember(EmitDefaultValue = false)]
        public string Id;

        [DataMember(EmitDefaultValue = false)]
        public DataType DataType;

        [DataMember(EmitDefaultValue = false)]
        public object Value;

        public object Clone()
        {
            return new ParameterState()
            {
                Id = this.Id,
                DataType = this.DataType,
                Value = this.Value.CloneIfNeeded()
            };
        }
    }
}
