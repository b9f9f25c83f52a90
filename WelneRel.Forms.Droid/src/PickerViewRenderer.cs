/*
 * Applies a PickerView's TextColor and FontSize to the native Android picker text when the element
 * is attached. Only the newly attached element is read, so later changes to those properties are
 * not copied to the native view.
 */
using Android.Graphics;
using Android.Util;
using Android.Widget;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PickerView), typeof(PickerViewRenderer))]

namespace WelneRel.Forms.Droid
{
  public class PickerViewRenderer : PickerRenderer
  {
    public PickerViewRenderer()
    {
      AutoPackage = false;
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
    {
      base.OnElementChanged(e);

      if (Element != null && Control != null)
      {
        // FontSize is applied in density-independent pixels.
        if (e.NewElement is PickerView customPicker)
        {
          (Control as TextView).SetTextColor(customPicker.TextColor.ToAndroid());
          (Control as TextView).SetTextSize(ComplexUnitType.Dip, (float)customPicker.FontSize);
        }
      }
    }
  }
}
