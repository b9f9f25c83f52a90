/*
 * Holds a serializable rule of restriction conditions and result setters, identified by an
 * optional id and switched by a disabled flag. Both lists are created lazily, and Clone produces a
 * deep copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace WelneRel.Core {

  [DataContract, KnownType(typeof(While)), KnownType(typeof(ForEach)), KnownType(typeof(Or)), KnownType(typeof(Setter)), KnownType(typeof(Condition))]
  public class Trigger : ICloneable{

    [DataMember(EmitDefaultValue = false)]
    public string Id { get; set; }

    /// <summary>
    /// Only IsDisabled is stored, so a trigger whose flag was never set reads as enabled.
    /// </summary>
    [IgnoreDataMember]
    public bool IsEnabled { get { return !IsDisabled; } set { IsDisabled = !value; } }

    [DataMember(EmitDefaultValue = false), EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsDisabled { get; set; }

    internal List<Condition> _restrictions;

    [DataMember(EmitDefaultValue = false)]
    public List<Condition> Restrictions {
      // Never returns null: the list is created on first read, even after null was assigned
      // through the setter.
      get { return _restrictions ?? (_restrictions = new List<Condition>(0)); }
      set { _restrictions = value; }
    }
    public bool ShouldSerializeRestrictions() {
      // False both when the list was never created and when it is empty.
      return _restrictions != null && _restrictions.Count > 0;
    }

    internal List<Setter> _results;

    [DataMember(EmitDefaultValue = false)]
    public List<Setter> Results {
      get { return _results ?? (_results = new List<Setter>(0)); }
      set { _results = value; }
    }
    public bool ShouldSerializeResults() {
      return _results != null && _results.Count > 0;
    }

    public object Clone() {
      var t = new Trigger() { Id = Id, IsDisabled = IsDisabled };
      if (_restrictions != null)
        t._restrictions = new List<Condition>(_restrictions.Select(c => c.Clone() as Condition));
      if (_results != null)
        t._results = new List<Setter>(_results.Select(r => r.Clone() as Setter));
      return t;
    }
  }
}
