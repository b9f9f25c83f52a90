using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core
{
    /// <summary>
    /// Base of rules that act on a Target path, resolved relative to Parent.
    /// </summary>
    [DataContract]
    public abstract class Targetable : ICloneable, IDisposable
    {
        [DataMember(EmitDefaultValue = false)]
        public object Target { get; set; }

        [IgnoreDataMember]
        public ElementViewModel Parent { get; set; }

        /// <summary>
        /// Setters may create a "_" parameter that does not exist yet; other rules only read.
        /// </summary>
        public object Lookup(Dictionary<string, ParameterValue> parameters)
        {
            return Parent.Game.Resolver.Lookup(Target, Parent, parameters, this is Setter);
        }

        public abstract object Clone();

        public virtual void Dispose()
        {
            Target.DisposeIfNeeded();
        }
    }
}
