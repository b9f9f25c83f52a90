/*
 * Abstract cloneable base for state records, supplying a shared Id that is omitted from output
 * when null.
 */
using System;

using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public abstract class BaseState : ICloneable
    {
        [DataMember(EmitDefaultValue = false)]
        public string Id;

        protected BaseState() {}

        public abstract object Clone();
    }
}
