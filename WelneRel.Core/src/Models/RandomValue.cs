/*
 * Produces a random integer from an optional minimum and a required maximum, either of which may
 * be a literal or a computed value resolved against the call's parameters. Setting Parent passes
 * it on to both bounds, and Calculate needs Parent set because it draws from the game's random
 * source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class RandomValue : ComputedValue, IDisposable
    {
        [DataMember(EmitDefaultValue = false)]
        public object MinValue;

        [DataMember(EmitDefaultValue = false)]
        public object MaxValue;

        public override WelneRel.Core.ViewModels.ElementViewModel Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                base.Parent = value;
                MinValue.SetParentIfNeeded(value);
                MaxValue.SetParentIfNeeded(value);
            }
        }

        public override object Calculate(Dictionary<string, ParameterValue> parameters)
        {
            var rand = Parent.Game.Random;
            var min = MinValue.ToNullableInt(parameters);
            var max = MaxValue.ToInt(parameters);
            if (min != null)
            {
                // With a minimum, both bounds go to Next; for example MinValue 5 and MaxValue 10
                // call Next(5, 10), while a null minimum falls through to Next(max).
                return rand.Next(min.Value, max);
            }

            return rand.Next(max);
        }

        public override object Clone()
        {
            return new RandomValue
            {
                MinValue = MinValue.CloneIfNeeded(),
                MaxValue = MaxValue.CloneIfNeeded(),
            };
        }


        public void Dispose()
        {
            MinValue.DisposeIfNeeded();
            MaxValue.DisposeIfNeeded();
            // Assigning base.Parent skips the override, so the bounds that were just disposed are
            // not handed a parent again.
            base.Parent = null;
        }
    }
}
