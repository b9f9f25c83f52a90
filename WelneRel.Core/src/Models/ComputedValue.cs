/*
 * Abstract serializable base for values computed on demand through Calculate, optionally from
 * named parameters, with an optional ConversionType and a runtime-only Parent view model.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using System;

using Newtonsoft.Json;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	[JsonObject]
    [DataContract]
    public abstract class ComputedValue : ICloneable
	{
        [IgnoreDataMember]
        public virtual DataType? ConversionType { get; set; }

        [IgnoreDataMember]
        public virtual ElementViewModel Parent { get; set; }

        protected ComputedValue() {}

        public abstract object Calculate(Dictionary<string, ParameterValue> parameters = null);

        public abstract object Clone();
    }
}
