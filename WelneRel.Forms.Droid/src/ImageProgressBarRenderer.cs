/*
 * Mirrors a cross-platform ImageProgressBar onto a native ImageProgressBar. Range and values are
 * copied directly. The three images are loaded as bitmaps asynchronously and assigned when loading
 * finishes, while a null image clears the native image immediately. Attaching an element copies
 * everything, and later property changes update only the matching native value. Disposal releases
 * the native images before the base renderer disposes.
 */
using System;
using Android.Graphics;
using Android.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    public class ImageProgressBarRenderer : ViewRenderer<Xaml.ImageProgressBar, ImageProgressBar>
    {
        /// <summary>
        /// Tag for warnings logged when an image fails to load.
        /// </summary>
        private const string TAG = "WelneRel.Forms.Droid.ImageProgressBarRenderer";

        public ImageProgressBarRenderer()
        {
            AutoPackage = true;
        }

        protected override void Dispose(bool disposing)
        {
            var mc_nativeInst = (ImageProgressBar)Control;

            // The images are cleared only while the Java peer still has a handle, so the setters
            // are not called on an object whose native side is already released.
            if (mc_nativeInst != null && ((Java.Lang.Object)mc_nativeInst).Handle != IntPtr.Zero)
            {
                mc_nativeInst.BackgroundImage = null;
                mc_nativeInst.SecondaryValueImage = null;
                mc_nativeInst.ValueImage = null;
            }

            base.Dispose(disposing);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xaml.ImageProgressBar> args)
        {
            base.OnElementChanged(args);

            if (Element != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new ImageProgressBar(Context));
                }

                SetBackgroundColor(Xamarin.Forms.Color.Transparent.ToAndroid());
                Control.Maximum = args.NewElement.Maximum;
                Control.Minimum = args.NewElement.Minimum;
                Control.Value = args.NewElement.Value;
                Control.SecondaryValue = args.NewElement.SecondaryValue;

                // Only non-null images start a load.
                if (args.NewElement.BackgroundImage != null)
                {
                    SetImage((ctrl, b) => ctrl.BackgroundImage = b, (el) => el.BackgroundImage);
                }

                if (args.NewElement.ValueImage != null)
                {
                    SetImage((ctrl, b) => ctrl.ValueImage = b, (el) => el.ValueImage);
                }

                if (args.NewElement.SecondaryValueImage != null)
                {
                    SetImage((ctrl, b) => ctrl.SecondaryValueImage = b, (el) => el.SecondaryValueImage);
                }
            }
        }

        /// <summary>
        /// Loader shared by all three images: setCallback picks the native property that receives
        /// the bitmap, and loadCallback picks the element property that supplies the source.
        /// Because the method is async void, callers do not wait for it and nothing outside sees
        /// its exceptions, so failures are handled here.
        /// </summary>
        private async void SetImage(Action<ImageProgressBar, Bitmap> setCallback, Func<Xaml.ImageProgressBar, ImageSource> loadCallback)
        {
            try
            {
                var ctrl = Control;
                var element = Element;

                if (ctrl == null || element == null)
                {
                    return;
                }

                // The native control is passed as the caller of the load. While the await is
                // pending, the renderer can be detached or disposed.
                var bitmap = await loadCallback(element).ToBitmap(ctrl);

                // Control is read again after the await, so the bitmap is not assigned once the
                // renderer no longer has a control.
                ctrl = Control;

                if (ctrl != null)
                {
                    setCallback(ctrl, bitmap);
                }
            }
            catch (Exception exc)
            {
                // On failure the warning is logged and the target image is set to null, so the
                // control does not keep the previous bitmap.
                Log.Warn(TAG, "Error in ToBitmap() {0}", exc);

                var ctrl = Control;

                if (ctrl != null)
                {
                    setCallback(ctrl, null);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(sender, args);

            // Changes that arrive before the native view exists or after detaching are ignored.
            if (Control == null || Element == null)
            {
                return;
            }

            if (args.PropertyName == Xaml.ImageProgressBar.MaximumProperty.PropertyName)
            {
                Control.Maximum = Element.Maximum;
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.MinimumProperty.PropertyName)
            {
                Control.Minimum = Element.Minimum;
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.ValueProperty.PropertyName)
            {
                Control.Value = Element.Value;
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.SecondaryValueProperty.PropertyName)
            {
                Control.SecondaryValue = Element.SecondaryValue;
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.BackgroundImageProperty.PropertyName)
            {
                // A null image is cleared directly without starting a load.
                if (Element.BackgroundImage != null)
                {
                    SetImage((ctrl, b) => ctrl.BackgroundImage = b, (el) => el.BackgroundImage);
                }
                else
                {
                    Control.BackgroundImage = null;
                }
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.ValueImageProperty.PropertyName)
            {
                if (Element.ValueImage != null)
                {
                    SetImage((ctrl, b) => ctrl.ValueImage = b, (el) => el.ValueImage);
                }
                else
                {
                    Control.ValueImage = null;
                }
            }
            else if (args.PropertyName == Xaml.ImageProgressBar.SecondaryValueImageProperty.PropertyName)
            {
                if (Element.SecondaryValueImage != null)
                {
                    SetImage((ctrl, b) => ctrl.SecondaryValueImage = b, (el) => el.SecondaryValueImage);
                }
                else
                {
                    Control.SecondaryValueImage = null;
                }
            }
        }
    }
}
