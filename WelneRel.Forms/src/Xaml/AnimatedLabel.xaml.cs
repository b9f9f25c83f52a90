/*
 * Shows Value as a rounded number that counts toward each newly set Value instead of jumping to
 * it. Every change of Value stops any running count and records the new target. It then runs an
 * eased 0-to-1 tween that sets _valueCurrent between _valueFrom and _valueTo and rewrites Text on
 * each frame. When a tween completes, the value it reached becomes the start point for the next
 * change.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
    public class AnimatedLabel : Label
    {
        /// <summary>
        /// Tween duration in milliseconds, used when ValueAnimationLength is not set.
        /// </summary>
        private const int DefaultValueAnimationLength = 3000;
        private const string ValueAnimationKey = "value_animation";
        private const double MaxValue = 100;

        private double _valueFrom;
        private double _valueTo;
        /// <summary>
        /// Last value written to Text; it becomes _valueFrom once a tween completes.
        /// </summary>
        private double _valueCurrent;

        public static readonly BindableProperty ValueAnimationLengthProperty =
            BindableProperty.Create("ValueAnimationLength", typeof(int), typeof(AnimatedLabel), DefaultValueAnimationLength, BindingMode.OneWay);
        public int ValueAnimationLength
        {
            get
            {
                return (int)GetValue(ValueAnimationLengthProperty);
            }
            set
            {
                SetValue(ValueAnimationLengthProperty, value);
            }
        }

        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(double), typeof(AnimatedLabel), 0d, BindingMode.OneWay, null, (bindable, oldValue, newValue) => OnValueChanged(bindable, oldValue, newValue));
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as AnimatedLabel).AnimateValueChanged();
        }

        private const string DefaultStringFormat = "{0}";
        public static readonly BindableProperty StringFormatProperty = BindableProperty.Create("StringFormat", typeof(string), typeof(AnimatedLabel), DefaultStringFormat, BindingMode.OneWay);
        public string StringFormat
        {
            get
            {
                return (string)GetValue(StringFormatProperty);
            }
            set
            {
                SetValue(StringFormatProperty, value);
            }
        }

        private void AnimateValueChanged()
        {
            // Only one count runs under this key, so a new Value cuts short the previous tween
            // rather than queueing behind it.
            if (this.AnimationIsRunning(ValueAnimationKey))
            {
                this.AbortAnimation(ValueAnimationKey);
            }
            _valueTo = Value;
            // A blank format is written back to the property as "{0}" so string.Format in SetText
            // always gets a placeholder to fill.
            if (string.IsNullOrWhiteSpace(StringFormat))
            {
                StringFormat = DefaultStringFormat;
            }
            this.Animate(ValueAnimationKey, (v, x) =>
            {
                // x is already eased by CubicInOut, so for 0 to 50 at x = 0.5 the value is 25 and
                // SetText shows "25".
                v._valueCurrent = v._valueFrom + (v._valueTo - v._valueFrom) * x;
                v.SetText();
            }, 0, 1, 16, (uint)ValueAnimationLength, Easing.CubicInOut, (v, l, f) =>
            {
                v._valueFrom = v._valueCurrent;
            });
        }

        private void SetText()
        {
            // Math.Round uses banker's rounding by default, so 2.5 shows as "2" and 3.5 shows as
            // "4".
            Text = string.Format(StringFormat, Math.Round(_valueCurrent));
        }
    }
}
