// Stand-in for Mono.Android (the Android host), written for this project: Android.Graphics and its Drawables. Drawing calls run and draw nothing.
using System;
using System.Globalization;
using Android.Runtime;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		int _argb;

		public Color (int argb) { _argb = argb; }
		public Color (int r, int g, int b) : this (r, g, b, 255) { }
		public Color (int r, int g, int b, int a) { _argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | b & 0xff; }

		public byte A { get => (byte) (_argb >> 24); set => _argb = _argb & 0x00ffffff | value << 24; }
		public byte R { get => (byte) (_argb >> 16); set => _argb = (int) (_argb & 0xff00ffff) | value << 16; }
		public byte G { get => (byte) (_argb >> 8); set => _argb = (int) (_argb & 0xffff00ff) | value << 8; }
		public byte B { get => (byte) _argb; set => _argb = (int) (_argb & 0xffffff00) | value; }

		public int ToArgb () => _argb;

		public static Color Argb (int alpha, int red, int green, int blue) => new Color (red, green, blue, alpha);
		public static Color Rgb (int red, int green, int blue) => new Color (red, green, blue);

		/// <summary>Parses #RRGGBB or #AARRGGBB, as Android does.</summary>
		public static Color ParseColor (string colorString)
		{
			// Only the # hex forms parse here; Android's parseColor also accepts color names such
			// as "red" or "gray", and this throws on them.
			if (colorString != null && colorString.StartsWith ("#") && (colorString.Length == 7 || colorString.Length == 9)
				&& uint.TryParse (colorString.Substring (1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
				return new Color ((int) (colorString.Length == 7 ? value | 0xff000000 : value));
			throw new Java.Lang.IllegalArgumentException ("Unknown color");
		}

		public static Color Black => new Color (unchecked ((int) 0xff000000));
		public static Color White => new Color (unchecked ((int) 0xffffffff));
		public static Color Transparent => new Color (0);

		public static implicit operator int (Color color) => color._argb;
		public static bool operator == (Color left, Color right) => left._argb == right._argb;
		public static bool operator != (Color left, Color right) => left._argb != right._argb;

		public bool Equals (Color other) => other._argb == _argb;
		public override bool Equals (object obj) => obj is Color other && Equals (other);
		public override int GetHashCode () => _argb;
		public override string ToString () => $"#{_argb:x8}";
	}

	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed class Bitmap : Java.Lang.Object
	{
		Bitmap (int width, int height) { Width = width; Height = height; }

		public int Width { get; }
		public int Height { get; }
		public int ByteCount => IsRecycled ? 0 : Width * Height * 4;
		public bool IsRecycled { get; private set; }

		public void Recycle () => IsRecycled = true;
	}

	public static class BitmapFactory
	{
		/// <summary>The stand-in has no image data to decode, so it gives null as Android does for an undecodable image.</summary>
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id) => null;
	}

	[Register ("android/graphics/Canvas", DoNotGenerateAcw = true)]
	public class Canvas : Java.Lang.Object
	{
		public Canvas () { }
		public Canvas (Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }

		public virtual int Width { get; }
		public virtual int Height { get; }

		/// <summary>
		/// Always reports a non-empty clip and records nothing, while Android returns whether the
		/// clip left after the operation is non-empty.
		/// </summary>
		public virtual bool ClipPath (Path path, Region.Op op) => true;
		public virtual void DrawArc (RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
		public virtual void DrawBitmap (Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
		public virtual void DrawCircle (float cx, float cy, float radius, Paint paint) { }
		public virtual void DrawColor (Color color) { }
		public virtual void DrawRect (float left, float top, float right, float bottom, Paint paint) { }
		public virtual void DrawText (string text, float x, float y, Paint paint) { }
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		Dither = 4,
	}

	[Register ("android/graphics/Paint", DoNotGenerateAcw = true)]
	public class Paint : Java.Lang.Object
	{
		public Paint () { }
		public Paint (PaintFlags flags)
		{
			AntiAlias = flags.HasFlag (PaintFlags.AntiAlias);
			Dither = flags.HasFlag (PaintFlags.Dither);
		}

		public Color Color { get; set; } = Color.Black;
		public bool AntiAlias { get; set; }
		public bool Dither { get; set; }
		public float StrokeWidth { get; set; }
		public float TextSize { get; set; } = 12f;
		public Align TextAlign { get; set; } = Align.Left;
		public Cap StrokeCap { get; set; }

		/// <summary>
		/// The style is dropped and Paint keeps none, unlike Android, where Fill or Stroke decides
		/// how shapes and text are drawn.
		/// </summary>
		public virtual void SetStyle (Style style) { }
		public virtual Shader SetShader (Shader shader) => shader;
		public virtual Typeface SetTypeface (Typeface typeface) => typeface;
		public virtual Xfermode SetXfermode (Xfermode xfermode) => xfermode;

		// font metrics of a typical sans-serif face, in proportion to the text size
		public virtual float Ascent () => -0.928f * TextSize;
		public virtual float Descent () => 0.244f * TextSize;

		public sealed class Align : Java.Lang.Object
		{
			Align () { }
			public static Align Left { get; } = new Align ();
			public static Align Center { get; } = new Align ();
			public static Align Right { get; } = new Align ();
		}

		public sealed class Cap : Java.Lang.Object
		{
			Cap () { }
			public static Cap Round { get; } = new Cap ();
		}

		public sealed class Style : Java.Lang.Object
		{
			Style () { }
			public static Style Fill { get; } = new Style ();
			public static Style Stroke { get; } = new Style ();
		}
	}

	[Register ("android/graphics/Path", DoNotGenerateAcw = true)]
	public class Path : Java.Lang.Object
	{
		public virtual void AddCircle (float x, float y, float radius, Direction dir) { }
		public virtual void Reset () { }

		public sealed class Direction : Java.Lang.Object
		{
			Direction () { }
			public static Direction Ccw { get; } = new Direction ();
		}
	}

	[Register ("android/graphics/Region", DoNotGenerateAcw = true)]
	public class Region : Java.Lang.Object
	{
		public sealed class Op : Java.Lang.Object
		{
			Op () { }
			public static Op Difference { get; } = new Op ();
		}
	}

	[Register ("android/graphics/Rect", DoNotGenerateAcw = true)]
	public sealed class Rect : Java.Lang.Object
	{
		public Rect () { }
		public Rect (int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public bool IsEmpty => Left >= Right || Top >= Bottom;

		public int Width () => Right - Left;
		public int Height () => Bottom - Top;
		public float ExactCenterX () => (Left + Right) * 0.5f;
		public float ExactCenterY () => (Top + Bottom) * 0.5f;
		public bool Contains (int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

		public void Set (int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	[Register ("android/graphics/RectF", DoNotGenerateAcw = true)]
	public class RectF : Java.Lang.Object
	{
		public RectF (float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
	}

	[Register ("android/graphics/Shader", DoNotGenerateAcw = true)]
	public class Shader : Java.Lang.Object
	{
		public sealed class TileMode : Java.Lang.Object
		{
			TileMode () { }
			public static TileMode Mirror { get; } = new TileMode ();
			public static TileMode Repeat { get; } = new TileMode ();
		}
	}

	[Register ("android/graphics/LinearGradient", DoNotGenerateAcw = true)]
	public class LinearGradient : Shader
	{
		public LinearGradient (float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile) : this (x0, y0, x1, y1, new int [] { color0, color1 }, null, tile) { }
		/// <summary>
		/// Colors and positions are stored without checks, where Android throws
		/// IllegalArgumentException for fewer than two colors or for positions whose length differs
		/// from that of colors.
		/// </summary>
		public LinearGradient (float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { Colors = colors; Positions = positions; }

		public int[] Colors { get; }
		public float[] Positions { get; }
	}

	[Register ("android/graphics/Typeface", DoNotGenerateAcw = true)]
	public class Typeface : Java.Lang.Object
	{
		/// <summary>
		/// The family name and style are ignored and each call gives a new object, whereas Android
		/// resolves them to a matching font.
		/// </summary>
		public static Typeface Create (string familyName, TypefaceStyle style) => new Typeface ();
	}

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	[Register ("android/graphics/Xfermode", DoNotGenerateAcw = true)]
	public class Xfermode : Java.Lang.Object
	{
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			Mode () { }
			public static Mode SrcIn { get; } = new Mode ();
		}
	}

	[Register ("android/graphics/PorterDuffXfermode", DoNotGenerateAcw = true)]
	public class PorterDuffXfermode : Xfermode
	{
		public PorterDuffXfermode (PorterDuff.Mode mode) { Mode = mode; }

		public PorterDuff.Mode Mode { get; }
	}
}

namespace Android.Graphics.Drawables
{
	[Register ("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
	public abstract class Drawable : Java.Lang.Object
	{
		public virtual void Draw (Canvas canvas) { }
	}

	[Register ("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
	public class ColorDrawable : Drawable
	{
		public ColorDrawable (Color color) { Color = color; }

		public Color Color { get; set; }
	}

	[Register ("android/graphics/drawable/BitmapDrawable", DoNotGenerateAcw = true)]
	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable (Bitmap bitmap) { Bitmap = bitmap; }
		/// <summary>
		/// The resources are ignored here, while Android uses them to set the drawable's target
		/// density.
		/// </summary>
		public BitmapDrawable (Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; }
		public Shader.TileMode TileModeX { get; set; }
		public Shader.TileMode TileModeY { get; set; }
	}

	public enum GradientType
	{
		LinearGradient = 0,
		RadialGradient = 1,
	}

	public enum ShapeType
	{
		Rectangle = 0,
		Oval = 1,
	}

	[Register ("android/graphics/drawable/GradientDrawable", DoNotGenerateAcw = true)]
	public class GradientDrawable : Drawable
	{
		public GradientDrawable () { }
		public GradientDrawable (Orientation orientation, int[] colors) { }

		/// <summary>
		/// Each setter drops its argument, as the second constructor drops its own, while on
		/// Android they set the shape, colors, corners and stroke the drawable draws with.
		/// </summary>
		public virtual void SetColor (int argb) { }
		public virtual void SetColors (int[] colors) { }
		public virtual void SetCornerRadii (float[] radii) { }
		public virtual void SetGradientRadius (float gradientRadius) { }
		public virtual void SetGradientType (GradientType gradient) { }
		public virtual void SetOrientation (Orientation orientation) { }
		public virtual void SetShape (ShapeType shape) { }
		public virtual void SetStroke (int width, int color) { }

		public sealed class Orientation : Java.Lang.Object
		{
			Orientation () { }
			public static Orientation TopBottom { get; } = new Orientation ();
			public static Orientation TrBl { get; } = new Orientation ();
			public static Orientation RightLeft { get; } = new Orientation ();
			public static Orientation BrTl { get; } = new Orientation ();
			public static Orientation BottomTop { get; } = new Orientation ();
			public static Orientation BlTr { get; } = new Orientation ();
			public static Orientation LeftRight { get; } = new Orientation ();
			public static Orientation TlBr { get; } = new Orientation ();
		}
	}
}
