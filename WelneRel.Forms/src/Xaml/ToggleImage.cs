/*
 * An Image that shows Source1 while Value is true and Source2 while it is false. The same callback
 * is attached to all three properties, so changing the flag or either source re-applies the
 * choice.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public class ToggleImage : Image
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create("Value", typeof(bool), typeof(ToggleImage), true, BindingMode.TwoWay, propertyChanged: OnValueChanged);

        public static readonly BindableProperty Source1Property =
            BindableProperty.Create("Source1", typeof(ImageSource), typeof(ToggleImage), null, BindingMode.TwoWay, propertyChanged: OnValueChanged);

        public static readonly BindableProperty Source2Property =
            BindableProperty.Create("Source2", typeof(ImageSource), typeof(ToggleImage), null, BindingMode.TwoWay, propertyChanged: OnValueChanged);

        public bool Value
        {
            get { return (bool)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Reads the current properties rather than newValue, so it serves every property.
        /// Callbacks run only on a change, so setting Source1 while Value keeps its default true
        /// already shows it. Assigning Source directly lasts only until the next change.
        /// </summary>
        static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var toggleImage = (ToggleImage)bindable;
            if (toggleImage.Value)
                toggleImage.Source = toggleImage.Source1;
            else
                toggleImage.Source = toggleImage.Source2;
        }

        public ImageSource Source1
        {
            get { return (ImageSource)GetValue(Source1Property); }
            set { SetValue(Source1Property, value); }
        }
        public ImageSource Source2
        {
            get { return (ImageSource)GetValue(Source2Property); }
            set { SetValue(Source2Property, value); }
        }
    }
}
