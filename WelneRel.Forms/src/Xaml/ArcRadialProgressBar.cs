/*
 * Extends RadialProgressBar with two two-way bindable settings: a middle bar color, transparent by
 * default, and an arc angle, 80 by default. This class only stores them.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public class ArcRadialProgressBar : RadialProgressBar
    {
        public static readonly BindableProperty MiddleBarColorProperty =
            BindableProperty.Create("MiddleBarColor", typeof(Color), typeof(ArcRadialProgressBar),Color.Transparent, BindingMode.TwoWay);

        public static readonly BindableProperty ArcAngleProperty =
            BindableProperty.Create("ArcAngle", typeof(int), typeof(ArcRadialProgressBar), 80, BindingMode.TwoWay);

        public Color MiddleBarColor
        {
            get { return (Color)GetValue(MiddleBarColorProperty); }
            set { SetValue(MiddleBarColorProperty, value); }
        }

        public int ArcAngle
        {
            get { return (int)GetValue(ArcAngleProperty); }
            set { SetValue(ArcAngleProperty, value); }
        }
    }
}
