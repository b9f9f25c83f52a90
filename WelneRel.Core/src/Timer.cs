/*
 * Serializable delayed step made of a target, a duration, a list of setter results and a list of
 * parameters. Both lists start null, appear empty on first read and are serialized only when
 * non-empty. Clone deep-copies the target, the duration and each list entry. Dispose releases them
 * in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// The KnownType entries let the Results list carry While and ForEach instances through
    /// data-contract serialization.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Setter))]
    [KnownType(typeof(ForEach))]
    [KnownType(typeof(While))]
    public class Timer : ICloneable, IDisposable
    {
        private List<Setter> _results;
        private List<Parameter> _parameters;
        [DataMember(EmitDefaultValue = false)]
        public object Target { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public object Duration { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<Setter> Results
        {
            get { return _results ?? (_results = new List<Setter>(0)); }
            set { _results = value; }
        }

        public bool ShouldSerializeResults()
        {
            return _results != null && _results.Count > 0;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<Parameter> Parameters
        {
            get { return _parameters ?? (_parameters = new List<Parameter>(0)); }
            set { _parameters = value; }
        }

        public bool ShouldSerializeParameters()
        {
            return _parameters != null && _parameters.Count > 0;
        }

        public Object Clone()
        {
            var c = new Timer
            {
                Target = Target.CloneIfNeeded(),
                Duration = Duration.CloneIfNeeded()
            };

            if(_results!=null)
            {
                // Setter.Clone is virtual, so a While in the list is copied as a While rather than
                // as a plain Setter.
                c._results = _results.Select(r => r.Clone() as Setter).ToList();
            }

            if (_parameters != null)
            {
                c._parameters = _parameters.Select(p => p.Clone() as Parameter).ToList();
            }

            return c;
        }

        /// <summary>
        /// There is no base to call here. The lists keep their disposed items and are not cleared.
        /// </summary>
        public void Dispose()
        {
            Target.DisposeIfNeeded();
            Duration.DisposeIfNeeded();

            if (_results != null)
            {
                foreach (var r in _results)
                {
                    r.Dispose();
                }
            }

            if (_parameters != null)
            {
                foreach (var p in _parameters)
                {
                    p.Dispose();
                }
            }
        }

    }
}
