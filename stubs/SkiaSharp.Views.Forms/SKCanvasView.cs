// Replacement of SkiaSharp.Views.Forms (not served here): a view whose surface is a raster SkiaSharp surface of the view's size, painted by its PaintSurface handlers.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
	public class SKCanvasView : View
	{
		public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

		/// <summary>
		/// The last painted surface's pixels, as the screen would show them.
		/// </summary>
		public SKBitmap Snapshot { get; private set; }

		/// <summary>
		/// Paints the surface again at the view's current size; a view not laid out yet has none.
		/// </summary>
		public void InvalidateSurface()
		{
			var width = (int)Math.Ceiling(Width);
			var height = (int)Math.Ceiling(Height);
			if (width <= 0 || height <= 0)
				return;

			var info = new SKImageInfo(width, height);
			var bitmap = new SKBitmap(info);
			using (var surface = SKSurface.Create(info, bitmap.GetPixels(), info.RowBytes))
			{
				OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
				surface.Canvas.Flush();
			}
			Snapshot?.Dispose();
			Snapshot = bitmap;
		}

		protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
		{
			PaintSurface?.Invoke(this, e);
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			InvalidateSurface();
		}
	}
}
