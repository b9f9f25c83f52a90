/*
 * Renders the shared PieProgressBar element with a native Android view of the same name, copying
 * the element's range, value, colour, arc mode and border width into it. The native control is
 * created once and reused when the element changes, and later property changes are pushed through
 * one at a time.
 */
using WelneRel.Forms.Droid;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.PieProgressBar), typeof(PieProgressBarRenderer))]

namespace WelneRel.Forms.Droid
{
  public class PieProgressBarRenderer : ViewRenderer<WelneRel.Forms.Xaml.PieProgressBar, PieProgressBar>
  {
    public PieProgressBarRenderer()
    {
      AutoPackage = false;
    }

    protected override void OnElementChanged(ElementChangedEventArgs<WelneRel.Forms.Xaml.PieProgressBar> e)
    {
      base.OnElementChanged(e);

      if (e.NewElement != null)
      {
        if (Control == null)
        {
          // Created only on the first attach; later element swaps reuse it and just receive the
          // new values.
          SetNativeControl(new PieProgressBar(Context));
        }

        Control.Maximum = Element.Maximum;
        Control.Minimum = Element.Minimum;
        Control.Value = Element.Value;
        Control.BarColor = Element.BarColor.ToAndroid();
        Control.IsArcOnly = Element.IsArcOnly;
        Control.BorderWidth = Element.BorderWidth;
      }
    }

    protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      base.OnElementPropertyChanged(sender, e);

      // Property events can arrive before the native control exists or after the element is
      // detached.
      if (Element == null || Control == null)
        return;

      // Only Maximum, Minimum, Value and BarColor are tracked here, matched by the ProgressBar
      // base property names; IsArcOnly and BorderWidth are read only when an element is attached.
      if (e.PropertyName == WelneRel.Forms.Xaml.ProgressBar.MaximumProperty.PropertyName)
      {
        Control.Maximum = Element.Maximum;
      }
      else if(e.PropertyName == WelneRel.Forms.Xaml.ProgressBar.MinimumProperty.PropertyName)
      {
        Control.Minimum = Element.Minimum;
      }
      else if (e.PropertyName == WelneRel.Forms.Xaml.ProgressBar.ValueProperty.PropertyName)
      {
        Control.Value = Element.Value;
      }
      else if (e.PropertyName == WelneRel.Forms.Xaml.ProgressBar.BarColorProperty.PropertyName)
      {
        Control.BarColor = Element.BarColor.ToAndroid();
      }
    }
  }
}
