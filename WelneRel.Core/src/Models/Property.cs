/*
 * Wraps one named value of an object behind getter, setter and delete delegates, and applies
 * arithmetic-style edits to it according to DataType. Each operation reads through Get, combines
 * the result with the argument using the conversion extensions, and writes back through Set. A
 * property without a Setter therefore keeps its value. A data type that an operation does not
 * handle leaves the value unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    public class Property
    {
        public string Name;
        public DataType DataType;
        public Func<object, object> Getter;
        public Action<object, object> Setter;
        public Action<object> DeleteMethod;
        public object Object;

        public object Get()
        {
            return Getter(Object);
        }

        public void Set(object value)
        {
            if (Setter != null)
                Setter(Object, value);
        }

        public void Add(object value)
        {
            object current = Get();
            // A view model on either side cannot be added to, so the value simply replaces the
            // current one.
            if (current is BaseViewModel || value is BaseViewModel)
            {
                Set(value);
                return;
            }
            switch (DataType)
            {
                case DataType.Integer:
                    Set(current.ToInt() + value.ToInt());
                    break;
                case DataType.String:
                    // A null value changes nothing. A null current joins as empty, so null plus
                    // abc gives abc.
                    if (value != null)
                        Set(current + value.ToString());
                    break;
                case DataType.Bool:
                    // Adding booleans is OR, so true stays true once set; Subtract uses AND.
                    Set(current.ToBool() || value.ToBool());
                    break;
                case DataType.Time:
                    Set(current.ToTimeSpan() + value.ToTimeSpan());
                    break;
                case DataType.DateTime:
                    // A DateTime is shifted by a TimeSpan, never added to another DateTime.
                    Set(current.ToDateTime() + value.ToTimeSpan());
                    break;
            }
        }

        public void Subtract(object value)
        {
            object current = Get();
            switch (DataType)
            {
                case DataType.Integer:
                    Set(current.ToInt() - value.ToInt());
                    break;
                case DataType.String:
                    if (value != null && current != null)
                        Set(current.ToString().Replace(value.ToString(), string.Empty));
                    break;
                case DataType.Bool:
                    Set(current.ToBool() && value.ToBool());
                    break;
                case DataType.Time:
                    Set(current.ToTimeSpan() - value.ToTimeSpan());
                    break;
                case DataType.DateTime:
                    Set(current.ToDateTime() - value.ToTimeSpan());
                    break;
            }
        }

        public void Multiply(object value)
        {
            object current = Get();
            switch (DataType)
            {
                case DataType.Integer:
                    Set(current.ToInt() * value.ToInt());
                    break;
                case DataType.Time:
                    // Both sides are read as TimeSpans and their milliseconds are multiplied: 2 s
                    // times 3 s gives 6,000,000 ms.
                    Set(TimeSpan.FromMilliseconds(current.ToTimeSpan().TotalMilliseconds * value.ToTimeSpan().TotalMilliseconds));
                    break;
            }
        }

        public void Divide(object value)
        {
            object current = Get();
            switch (DataType)
            {
                case DataType.Integer:
                    Set(current.ToInt() / value.ToInt());
                    break;
                case DataType.Time:
                    // The milliseconds are divided and the quotient taken as milliseconds: 6 s
                    // divided by 2 s gives 3 ms.
                    Set(TimeSpan.FromMilliseconds(current.ToTimeSpan().TotalMilliseconds / value.ToTimeSpan().TotalMilliseconds));
                    break;
            }
        }

        public void Delete()
        {
            if (DeleteMethod != null)
                DeleteMethod(Object);
        }

        /// <summary>
        /// Compiled only in DEBUG builds. It names the failed operation through CallerMemberName
        /// and describes view models by Path and other values by type name.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void OnError(object value, [CallerMemberName] string operation = null)
        {
            Logger logger = ServiceContainer.Resolve<Logger>();

            BaseViewModel valueModel = value as BaseViewModel;
            if (Object == null)
            {
                logger.Important("Cannot perform {0} against {1}, value {2} is of type {3}",
                    operation, Name, valueModel == null ? value.GetType().Name : valueModel.Path, DataType);
            }
            else
            {
                BaseViewModel objectModel = Object as BaseViewModel;
                logger.Important("Cannot perform {0} against {1}.{2}, value {3} is of type {4}",
                    operation, objectModel == null ? Object.GetType().Name : objectModel.Path, Name, valueModel == null ? value.GetType().Name : valueModel.Path, DataType);
            }
        }
    }
}
