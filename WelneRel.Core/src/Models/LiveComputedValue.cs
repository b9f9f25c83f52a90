/*
 * Abstract computed value whose subclasses raise ValueChanged via OnValueChanged; Dispose drops
 * every subscriber.
 */
using System;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [JsonObject]
    [DataContract]
    public abstract class LiveComputedValue : ComputedValue, IDisposable
    {
        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged()
        {
            // The local copy keeps the check and the invoke on one handler reference.
            var handler = ValueChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
            ValueChanged = null;
        }
    }
}
