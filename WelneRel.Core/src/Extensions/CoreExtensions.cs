using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Extensions
{
    /// <summary>
    /// Conversions of game values. Every converter first resolves computed values (Calculate with
    /// the given parameters), properties (Get) and elements (Value), then converts what is left;
    /// a value that cannot be converted gives null, or the type's default for the non-nullable
    /// forms. Numbers convert to a time span as milliseconds.
    /// </summary>
    public static class CoreExtensions
    {
        /// <summary>
        /// Bounds the resolving of values that refer to themselves (an element whose value is a
        /// SelfValue).
        /// </summary>
        private const int MaxDepth = 16;

        public static object CloneIfNeeded(this object value)
        {
            var cloneable = value as ICloneable;
            return cloneable != null ? cloneable.Clone() : value;
        }

        public static void DisposeIfNeeded(this object value)
        {
            (value as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Points computed values, and setters, conditions and requirements with everything they
        /// hold, at the element their relative paths start from. Lists of them are walked.
        /// </summary>
        public static void SetParentIfNeeded(this object value, ElementViewModel parent)
        {
            var computed = value as ComputedValue;
            if (computed != null)
            {
                computed.Parent = parent;
                return;
            }

            var list = value as IEnumerable<Targetable>;
            if (list != null)
            {
                foreach (var item in list)
                    item.SetParentIfNeeded(parent);
                return;
            }

            var targetable = value as Targetable;
            if (targetable == null)
                return;

            targetable.Parent = parent;
            targetable.Target.SetParentIfNeeded(parent);

            var setter = targetable as Setter;
            if (setter != null)
            {
                setter.Value.SetParentIfNeeded(parent);
                setter.SetId.SetParentIfNeeded(parent);
                setter.ExternalId.SetParentIfNeeded(parent);
                setter.AggregatorPath.SetParentIfNeeded(parent);
                if (setter.ShouldSerializeRestrictions())
                    setter.Restrictions.SetParentIfNeeded(parent);
                (setter as While)?.Setters.SetParentIfNeeded(parent);
                (setter as ForEach)?.Setters.SetParentIfNeeded(parent);
                return;
            }

            var condition = targetable as Condition;
            if (condition != null)
            {
                condition.Value.SetParentIfNeeded(parent);
                (condition as Or)?.Conditions.SetParentIfNeeded(parent);
                return;
            }

            (targetable as Requirement)?.Value.SetParentIfNeeded(parent);
        }

        private static object Resolve(object value, Dictionary<string, ParameterValue> parameters, bool elements = true)
        {
            for (var i = 0; i < MaxDepth; i++)
            {
                var computed = value as ComputedValue;
                if (computed != null)
                {
                    value = computed.Calculate(parameters);
                    continue;
                }
                var property = value as Property;
                if (property != null)
                {
                    value = property.Get();
                    continue;
                }
                var element = elements ? value as ElementViewModel : null;
                if (element != null)
                {
                    value = element.Value;
                    continue;
                }
                break;
            }
            return value;
        }

        private static double? ToNumber(object value)
        {
            if (value == null || value is DateTime || value is DateTimeOffset)
                return null;
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is TimeSpan)
                return ((TimeSpan)value).TotalMilliseconds;

            var text = value as string;
            if (text != null)
            {
                double d;
                bool b;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                if (bool.TryParse(text, out b))
                    return b ? 1 : 0;
                return null;
            }

            var convertible = value as IConvertible;
            if (convertible == null)
                return null;
            try
            {
                return convertible.ToDouble(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fractions are cut off, e.g. 2.7 gives 2.
        /// </summary>
        public static int? ToNullableInt(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            value = Resolve(value, parameters);
            if (value is int)
                return (int)value;
            var number = ToNumber(value);
            return number.HasValue ? (int?)(int)number.Value : null;
        }

        public static int ToInt(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            return value.ToNullableInt(parameters) ?? 0;
        }

        public static double ToDouble(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            return ToNumber(Resolve(value, parameters)) ?? 0;
        }

        /// <summary>
        /// "true"/"false" in any case, or a number that is not zero.
        /// </summary>
        public static bool? ToNullableBool(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            value = Resolve(value, parameters);
            if (value is bool)
                return (bool)value;
            var number = ToNumber(value);
            return number.HasValue ? (bool?)(number.Value != 0) : null;
        }

        public static bool ToBool(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            return value.ToNullableBool(parameters) ?? false;
        }

        /// <summary>
        /// Text is read as "[d.]hh:mm:ss[.fff]"; a number is milliseconds.
        /// </summary>
        public static TimeSpan? ToNullableTimeSpan(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            value = Resolve(value, parameters);
            if (value is TimeSpan)
                return (TimeSpan)value;

            TimeSpan result;
            var text = value as string;
            if (text != null && TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out result))
                return result;

            var number = ToNumber(value);
            return number.HasValue ? (TimeSpan?)TimeSpan.FromMilliseconds(number.Value) : null;
        }

        public static TimeSpan ToTimeSpan(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            return value.ToNullableTimeSpan(parameters) ?? TimeSpan.Zero;
        }

        /// <summary>
        /// Text without a zone is taken as UTC, the zone of game time.
        /// </summary>
        public static DateTime? ToNullableDateTime(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            value = Resolve(value, parameters);
            if (value is DateTime)
                return (DateTime)value;
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).UtcDateTime;

            DateTime result;
            var text = value as string;
            if (text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result))
                return result;
            return null;
        }

        public static DateTime ToDateTime(this object value, Dictionary<string, ParameterValue> parameters = null)
        {
            return value.ToNullableDateTime(parameters) ?? default(DateTime);
        }

        /// <summary>
        /// The path text of a target: a string as it is, a computed value calculated, and a view
        /// model as its path.
        /// </summary>
        public static string ToTarget(this object target, Dictionary<string, ParameterValue> parameters = null)
        {
            var text = target as string;
            if (text != null)
                return text;

            var computed = target as ComputedValue;
            if (computed != null)
                target = computed.Calculate(parameters);

            var viewModel = target as BaseViewModel;
            if (viewModel != null)
                return viewModel.Path;

            return target?.ToString();
        }

        /// <summary>
        /// Reads properties and calculates computed values until a plain value or a view model
        /// is left.
        /// </summary>
        public static object Unwrap(this object value)
        {
            return Resolve(value, null, false);
        }

        /// <summary>
        /// Builds the children of a lazy element.
        /// </summary>
        public static void LoadIfNeeded(this object value)
        {
            (value as ElementViewModel)?.Load();
        }

        /// <summary>
        /// Runs body for every item, at most maxParallelism at a time, and completes when all
        /// have; a failure surfaces after the others have finished.
        /// </summary>
        public static async Task ForEachAsync<T>(this IEnumerable<T> source, int maxParallelism, Func<T, Task> body)
        {
            using (var throttle = new SemaphoreSlim(maxParallelism))
            {
                var tasks = source.Select(async item =>
                {
                    await throttle.WaitAsync();
                    try
                    {
                        await body(item);
                    }
                    finally
                    {
                        throttle.Release();
                    }
                }).ToList();
                await Task.WhenAll(tasks);
            }
        }

        private static object LookupChild(ElementViewModel element, string childId)
        {
            return element.Game.Resolver.Lookup("This." + childId, element);
        }

        /// <summary>
        /// The value of the named child as an int; 0 when the child is missing.
        /// </summary>
        public static int LookupChildAsInt(this ElementViewModel element, string childId)
        {
            return LookupChild(element, childId).ToInt();
        }

        /// <summary>
        /// The value of the named child as text; null when the child or its value is missing.
        /// </summary>
        public static string LookupChildAsString(this ElementViewModel element, string childId)
        {
            return Resolve(LookupChild(element, childId), null)?.ToString();
        }

        public static DateTime? LookupChildAsDateTime(this ElementViewModel element, string childId)
        {
            return LookupChild(element, childId).ToNullableDateTime();
        }

        /// <summary>
        /// False when the expression cannot be parsed or evaluated.
        /// </summary>
        public static bool Evaluate(this NCalc.Expression expression, out object result)
        {
            try
            {
                result = expression.Evaluate();
                return true;
            }
            catch (Exception)
            {
                result = null;
                return false;
            }
        }
    }
}
