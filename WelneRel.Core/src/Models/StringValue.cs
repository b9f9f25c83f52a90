/*
 * Builds a formatted string from a format and up to four arguments, any of which may be computed
 * values evaluated on each Calculate. Live arguments are subscribed once, one slot per argument,
 * so their ValueChanged raises this value's own change event. Dispose removes those subscriptions
 * and disposes the arguments.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class StringValue : LiveComputedValue
    {
        /// <summary>
        /// Live argument instances currently subscribed, one per argument slot, kept so the handler
        /// can be removed when the argument changes or on Dispose.
        /// </summary>
        LiveComputedValue _child1;
        LiveComputedValue _child2;
        LiveComputedValue _child3;
        LiveComputedValue _child4;

        [DataMember(EmitDefaultValue = false)]
        public string Format;

        [DataMember(EmitDefaultValue = false)]
        public object Argument1;

        [DataMember(EmitDefaultValue = false)]
        public object Argument2;

        [DataMember(EmitDefaultValue = false)]
        public object Argument3;

        [DataMember(EmitDefaultValue = false)]
        public object Argument4;

        [DataMember(EmitDefaultValue = false)]
        public CultureFormat Culture;

        public StringValue()
        {
            this.Culture = CultureFormat.Invariant;
        }

        public override object Calculate(Dictionary<string, ParameterValue> parameters)
        {
            var arg1 = this.Argument1;
            var arg2 = this.Argument2;
            var arg3 = this.Argument3;
            var arg4 = this.Argument4;

            // Each computed argument takes this value's Parent before it is calculated; plain
            // arguments are passed to string.Format unchanged.
            var computed = arg1 as ComputedValue;
            if (computed != null)
            {
                this.SubscribeLiveValue(computed, ref _child1);
                arg1 = computed.Calculate(parameters);
            }

            computed = arg2 as ComputedValue;
            if (computed != null)
            {
                this.SubscribeLiveValue(computed, ref _child2);
                arg2 = computed.Calculate(parameters);
            }

            computed = arg3 as ComputedValue;
            if (computed != null)
            {
                this.SubscribeLiveValue(computed, ref _child3);
                arg3 = computed.Calculate(parameters);
            }

            computed = arg4 as ComputedValue;
            if (computed != null)
            {
                this.SubscribeLiveValue(computed, ref _child4);
                arg4 = computed.Calculate(parameters);
            }

            // Only CultureFormat.Current uses the current culture; every other value formats with
            // the invariant culture.
            var culture = this.Culture == CultureFormat.Current ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            // Unused arguments are ignored; for example Format "{0} of {1}" with Argument1 3 and
            // Argument2 computing 10 gives "3 of 10". A placeholder past {3} makes string.Format
            // throw.
            return string.Format(culture, this.Format, arg1, arg2, arg3, arg4);
        }

        private void SubscribeLiveValue(ComputedValue value, ref LiveComputedValue child)
        {
            value.Parent = this.Parent;

            // subscribe to child events if they are live
            var live = value as LiveComputedValue;
            // Resubscribing only when the live instance differs keeps repeated Calculate calls
            // from adding the same handler twice; a non-live argument leaves the slot untouched.
            if (live != null && child != live)
            {
                if (child != null)
                {
                    child.ValueChanged -= this.OnChildValueChanged;
                }

                child = live;
                child.ValueChanged += this.OnChildValueChanged;
            }
        }

        private void OnChildValueChanged(object sender, System.EventArgs e)
        {
            this.OnValueChanged();
        }

        public override object Clone()
        {
            // Interning also replaces this instance's Format, so original and clone share one
            // string; the clone's Parent stays unset.
            this.Format = Platform.String.Intern(this.Format);
            return new StringValue
            {
                Format = this.Format,
                Argument1 = this.Argument1.CloneIfNeeded(),
                Argument2 = this.Argument2.CloneIfNeeded(),
                Argument3 = this.Argument3.CloneIfNeeded(),
                Argument4 = this.Argument4.CloneIfNeeded(),
                Culture = this.Culture,
            };
        }

        public override string ToString()
        {
            return "{String " + this.Format + "}";
        }

        public override void Dispose()
        {
            base.Dispose();

            // Each subscribed child is unsubscribed and its slot cleared before the arguments
            // themselves are disposed.
            if(_child1 != null)
            {
                _child1.ValueChanged -= this.OnChildValueChanged;
                _child1 = null;
            }

            if(_child2 != null)
            {
                _child2.ValueChanged -= this.OnChildValueChanged;
                _child2 = null;
            }

            if(_child3 != null)
            {
                _child3.ValueChanged -= this.OnChildValueChanged;
                _child3 = null;
            }

            if(_child4 != null)
            {
                _child4.ValueChanged -= this.OnChildValueChanged;
                _child4 = null;
            }

            Argument1.DisposeIfNeeded();
            Argument2.DisposeIfNeeded();
            Argument3.DisposeIfNeeded();
            Argument4.DisposeIfNeeded();
            this.Parent = null;
        }
    }
}
