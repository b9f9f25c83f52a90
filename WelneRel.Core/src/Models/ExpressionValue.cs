/*
 * Evaluates the text expression in Body with NCalc against values looked up relative to Parent.
 * Calculate parses the expression once and routes each identifier through OnEvaluateParameter,
 * which resolves it, turns queues into their counts, calculates nested computed values and
 * converts results by the property's data type. On first use of a property it subscribes to that
 * property's trigger messages and to nested live values' change events, so either calls
 * OnValueChanged; Dispose removes those subscriptions.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using System;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class ExpressionValue : LiveComputedValue
    {
        private NCalc.Expression _expression;
        private Dictionary<string, ParameterValue> _parameters;
        /// <summary>
        /// Messenger handles keyed by identifier name, so each name is subscribed at most once and
        /// can be unsubscribed in Dispose.
        /// </summary>
        private readonly Dictionary<string, object> _handles = new Dictionary<string, object>(0);
        /// <summary>
        /// Nested live values whose ValueChanged this instance listens to, keyed by identifier
        /// name.
        /// </summary>
        private readonly Dictionary<string, LiveComputedValue> _computedValues = new Dictionary<string, LiveComputedValue>(0);

        [DataMember(EmitDefaultValue = false)]
        public string Body;

        public override object Calculate(Dictionary<string, ParameterValue> parameters)
        {
            if (Parent == null)
                return null;
            
            // Kept for OnEvaluateParameter, which runs during Evaluate and hands the same
            // parameters to nested values and conversions.
            _parameters = parameters;

            // The parsed expression is cached on the first call, so later edits to Body are not
            // seen by this instance.
            if (_expression == null)
            {
                _expression = new NCalc.Expression(Body);
                _expression.EvaluateParameter += OnEvaluateParameter;
            }

            try
            {
                object result;
                // A failed evaluation, like any exception below, yields 0 rather than null.
                if(!_expression.Evaluate(out result))
                    return 0;

                if (!ConversionType.HasValue) 
                    return result;

                switch (ConversionType.Value)
                {
                    case DataType.Integer: return result.ToInt(parameters);
                    case DataType.String: return result.ToString();
                    case DataType.Bool: return result.ToBool(parameters);
                    case DataType.Time: return result.ToTimeSpan(parameters);
                    case DataType.DateTime: return result.ToDateTime(parameters);
                    default: return result;
                }
            }
            catch (Exception)
            {
                return 0;
            }            
        }

        private void OnEvaluateParameter (string name, NCalc.ParameterArgs args)
        {
	        if (Parent == null)
                return;

            var game = Parent.Game;

            // Unresolved names evaluate to null; resolved objects that are not properties pass
            // through unchanged, except queues, which count as their length.
            var obj = game.Resolver.Lookup(name, Parent);
            if (obj == null)
            {
                args.Result = null;
                args.HasResult = true;
                return;
            }

            var property = obj as Property;
            if (property == null)
            {
                var queue = obj as QueueViewModel;
                if (queue != null)
                {
                    args.Result = queue.Queue.Count;
                    args.HasResult = true;
                    return;
                }
                    
                args.Result = obj;
                args.HasResult = true;
                return;                
            }

            object value;
            ComputedValue computedValue;
            QueueViewModel queueModel;

            // Only properties owned by a BaseViewModel get a subscription, on the key made of the
            // owner's Path, a dot and the property name: path A.B with property C gives A.B.C.
            if (!_handles.ContainsKey(name))
            {
                var baseModel = property.Object as BaseViewModel;
                if (baseModel != null)
                {
                    _handles[name] = game.Messenger.Subscribe<TriggerMessage>(baseModel.Path + "." + property.Name, _ => OnValueChanged());
                }
            }
                
            value = property.Get();

            // A computed property is calculated in place with the current parameters; a live one
            // is also watched so its changes re-raise this value's change.
            computedValue = value as ComputedValue;
            if (computedValue != null)
            {
                var live = value as LiveComputedValue;
                if (live != null && !_computedValues.ContainsKey(name))
                {
                    live.ValueChanged += OnLiveValueChanged;
                    _computedValues[name] = live;
                }
                value = computedValue.Calculate(_parameters);
            }

            queueModel = value as QueueViewModel;
            if (queueModel != null)
            {
                args.Result = queueModel.Queue.Count;
                args.HasResult = true;
                return;
            }

            // Integers reach NCalc as doubles; a data type not listed leaves HasResult false, so
            // no value is supplied for the name here.
            switch (property.DataType)
            {
                case DataType.Integer:
                    args.Result = value.ToDouble(_parameters);
                    args.HasResult = true;
                    break;
                case DataType.String:
                    args.Result = value != null ? value.ToString() : null;
                    args.HasResult = true;
                    break;
                case DataType.Bool:
                    args.Result = value.ToBool(_parameters);
                    args.HasResult = true;
                    break;
                case DataType.Time:
                    args.Result = value.ToTimeSpan(_parameters);
                    args.HasResult = true;
                    break;
                case DataType.DateTime:
                    args.Result = value.ToDateTime(_parameters);
                    args.HasResult = true;
                    break;
                default:
                    args.HasResult = false;
                    break;
            }
        }

        void OnLiveValueChanged (object sender, EventArgs e)
        {
            OnValueChanged();
        }

        public override string ToString()
        {
            return Body;
        }

        /// <summary>
        /// Interns Body on this instance before copying it; the copy carries only Body, with no
        /// Parent, parsed expression or subscriptions.
        /// </summary>
        public override object Clone()
        {
            Body = Platform.String.Intern(Body);

            var content = new ExpressionValue()
            {
                Body = this.Body
            };

            return content;
        }

        /// <summary>
        /// Subscriptions are removed only while Parent is set, since the messenger is reached
        /// through it; clearing Parent then makes later Calculate calls return null.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            var parent = Parent;
            if (parent != null)
            {
                var game = parent.Game;
                if (_handles != null)
                {
                    foreach (var handle in _handles.Values)
                        game.Messenger.Unsubscribe(handle);
                    _handles.Clear();
                }

                if (_computedValues != null)
                {
                    foreach (var computedValue in _computedValues.Values)
                        computedValue.ValueChanged -= OnLiveValueChanged;
                    _computedValues.Clear();
                }

                Parent = null;
            }
	        
	        if (_expression != null)
	        {
                _expression.EvaluateParameter -= OnEvaluateParameter;
	        }
        }
    }
}
