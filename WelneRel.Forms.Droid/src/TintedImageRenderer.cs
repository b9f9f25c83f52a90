/*
 * Tints a TintedImage by setting a colour filter from TintColor on the native image view, both
 * when the element is attached and whenever TintColor changes.
 */
using System.ComponentModel;
using Android.Graphics;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Image = Xamarin.Forms.Image;

[assembly: ExportRenderer(typeof(TintedImage), typeof(TintedImageRenderer))]

namespace WelneRel.Forms.Droid
{
	public class TintedImageRenderer : ImageRenderer
	{
    public TintedImageRenderer()
    {
      AutoPackage = false;
    }

		protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
		{
			base.OnElementChanged(e);

			// Runs after the base has created or updated the native control, so the filter lands
			// on the current view.
			UpdateTintColor();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == TintedImage.TintColorProperty.PropertyName)
				UpdateTintColor();
		}
    
		void UpdateTintColor()
		{
			// Plain Images are left untinted, and nothing happens before the native control
			// exists.
			if (Element is TintedImage image)
				 Control?.SetColorFilter(image.TintColor.ToAndroid());
		}
	}
}
