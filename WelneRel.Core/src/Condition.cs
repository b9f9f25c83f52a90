using System;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// A restriction comparing the Target with Value; TargetResolver.Evaluate holds the rules.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Or))]
    public class Condition : Targetable
    {
        [DataMember(EmitDefaultValue = false)]
        public Comparison Comparison { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Reason { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        /// <summary>
        /// Contains and DoesNotContain look at the children, so a trigger watches
        /// "&lt;path&gt;.Elements" rather than the element itself.
        /// </summary>
        [IgnoreDataMember]
        public bool WantsElements
        {
            get { return Comparison == Comparison.Contains || Comparison == Comparison.DoesNotContain; }
        }

        public override object Clone()
        {
            return new Condition
            {
                Target = Target.CloneIfNeeded(),
                Comparison = Comparison,
                Reason = Reason,
                Value = Value.CloneIfNeeded(),
            };
        }

        public override void Dispose()
        {
            Value.DisposeIfNeeded();
            base.Dispose();
        }

        public override string ToString()
        {
            return String.Format("{0} {1} {2}", Target, Comparison, Value);
        }
    }
}
