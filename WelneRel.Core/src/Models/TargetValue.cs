using System.Collections.Generic;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Reference by path: Target is resolved relative to Parent. A view model comes back as it is
    /// (so lookups can walk into it), a property as its value converted to ConversionType.
    /// ValueChanged fires when whatever the path resolved to reports a change.
    /// </summary>
    [DataContract]
    public class TargetValue : LiveComputedValue
    {
        private readonly object _lock = new object();
        private Messenger _messenger;
        private object _handle;
        private string _watchedPath;

        [DataMember(EmitDefaultValue = false)]
        public object Target { get; set; }

        public override object Calculate(Dictionary<string, ParameterValue> parameters = null)
        {
            // Without a Parent there is no game to resolve against.
            var parent = Parent;
            if (parent == null)
                return null;

            var game = parent.Game;
            var result = game.Resolver.Lookup(Target, parent, parameters);

            var property = result as Property;
            if (property == null)
            {
                // A "_" parameter changes under its own name; an element under its path.
                var vm = result as BaseViewModel;
                var path = Target.ToTarget(parameters);
                if (path != null && path.StartsWith("_"))
                    path = path.Split('.')[0];
                else if (vm != null)
                    path = vm.Path;
                Watch(game.Messenger, path);
                return result;
            }

            var owner = property.Object as BaseViewModel;
            Watch(game.Messenger, owner != null ? owner.Path + "." + property.Name : property.Name);

            var value = property.Get();
            var computed = value as ComputedValue;
            if (computed != null && computed != this)
                value = computed.Calculate(parameters);

            if (!ConversionType.HasValue || value is BaseViewModel)
                return value;

            switch (ConversionType.Value)
            {
                case DataType.Integer: return value.ToInt(parameters);
                case DataType.String: return value?.ToString();
                case DataType.Bool: return value.ToBool(parameters);
                case DataType.Time: return value.ToTimeSpan(parameters);
                case DataType.DateTime: return value.ToDateTime(parameters);
                default: return value;
            }
        }

        /// <summary>
        /// Keeps one subscription, moved when the resolved path changes.
        /// </summary>
        private void Watch(Messenger messenger, string path)
        {
            lock (_lock)
            {
                if (path == _watchedPath && messenger == _messenger)
                    return;

                if (_handle != null)
                    _messenger.Unsubscribe(_handle);

                _messenger = messenger;
                _watchedPath = path;
                _handle = string.IsNullOrEmpty(path) ? null : messenger.Subscribe<TriggerMessage>(path, _ => OnValueChanged());
            }
        }

        public override object Clone()
        {
            return new TargetValue
            {
                Target = Target.CloneIfNeeded()
            };
        }

        public override void Dispose()
        {
            base.Dispose();

            lock (_lock)
            {
                if (_handle != null)
                    _messenger.Unsubscribe(_handle);
                _handle = null;
                _messenger = null;
                _watchedPath = null;
            }
        }

        public override string ToString()
        {
            return "{Target " + Target + "}";
        }
    }
}
