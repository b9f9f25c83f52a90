/*
 * Shows a TiledImage's image source on Android as the view's background, repeated in both
 * directions. The image is loaded when an element is attached and again whenever Source changes. A
 * result is dropped if the element is gone or its source has changed before loading completes.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WelneRel.Forms.Xaml;

using Android.Graphics.Drawables;

namespace WelneRel.Forms.Droid
{
	public class TiledImageRenderer : VisualElementRenderer<TiledImage>
	{
		Java.Lang.Object _handle = new Java.Lang.String(string.Empty);

		public TiledImageRenderer()
		{
			AutoPackage = false;
		}

		protected override void OnElementChanged(ElementChangedEventArgs<TiledImage> e)
		{
			base.OnElementChanged(e);

			if (Element != null)
			{
				UpdateImage();
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (Element == null)
			{
				return;
			}

			if (e.PropertyName == Xamarin.Forms.Image.SourceProperty.PropertyName)
			{
				UpdateImage();
			}
		}

		/// <summary>
		/// Left empty so that a background color from the element does not replace the tiled bitmap
		/// background.
		/// </summary>
		public override void SetBackgroundColor(Android.Graphics.Color color)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (Handle != IntPtr.Zero)
			{
				Background = null;
			}

			base.Dispose(disposing);
		}

		private async void UpdateImage()
		{
			if (((Xamarin.Forms.Image)Element).Source != null)
			{
				var source = ((Xamarin.Forms.Image)Element).Source;
				var bitmap = await source.ToBitmap(_handle);
				var image = bitmap;

				// After the await, skip stale results so an older load cannot overwrite a newer
				// source's image.
				if(Element != null && ((Xamarin.Forms.Image)Element).Source == source)
				{
					if (image != null)
					{
						Background = new BitmapDrawable(Xamarin.Forms.Forms.Context.Resources, image)
						{
              						TileModeX = Shader.TileMode.Repeat,
               							TileModeY = Shader.TileMode.Repeat
						};
					}
					else
					{
						// A null bitmap clears the background instead of keeping the previous
						// image.
						Background = null;
					}
				}
			}
		}
	}
}
