// Stand-in for Mono.Android (the Android host), written for this project: Android.Util, Android.Text and Android.Net.
using System;
using System.Text;
using Android.Runtime;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
	}

	[Register ("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
	public class DisplayMetrics : Java.Lang.Object
	{
		// an xxhdpi phone, 1080 x 1920
		public float Density { get; set; } = 3f;
		public float ScaledDensity { get; set; } = 3f;
		public int WidthPixels { get; set; } = 1080;
		public int HeightPixels { get; set; } = 1920;
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit) {
			case ComplexUnitType.Dip: return value * metrics.Density;
			case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
			default: return value;
			}
		}
	}

	/// <summary>The log, written to standard error.</summary>
	public static class Log
	{
		static int Write (char level, string tag, string msg)
		{
			Console.Error.WriteLine ($"{level}/{tag}: {msg}");
			// Returns the message's length in characters, whereas Android's Log returns the number
			// of bytes written.
			return msg?.Length ?? 0;
		}

		static string Format (string format, object[] args) => args == null || args.Length == 0 ? format : string.Format (format, args);

		public static int Debug (string tag, string format, params object[] args) => Write ('D', tag, Format (format, args));
		public static int Info (string tag, string format, params object[] args) => Write ('I', tag, Format (format, args));
		public static int Warn (string tag, string format, params object[] args) => Write ('W', tag, Format (format, args));
		public static int Error (string tag, string msg) => Write ('E', tag, msg);
	}
}

namespace Android.Text
{
	[Flags]
	public enum SpanTypes
	{
		ExclusiveExclusive = 33,
	}

	/// <summary>Text with spans; the spans are kept beside the text.</summary>
	[Register ("android/text/SpannableStringBuilder", DoNotGenerateAcw = true)]
	public class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
	{
		readonly StringBuilder _text = new StringBuilder ();
		readonly System.Collections.Generic.List<(Java.Lang.Object what, int start, int end)> _spans = new System.Collections.Generic.List<(Java.Lang.Object, int, int)> ();

		public SpannableStringBuilder Append (string text)
		{
			_text.Append (text);
			return this;
		}

		public virtual int Length () => _text.Length;

		public virtual void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			// All three bad ranges get the "ends beyond length" wording, whereas Android words a
			// start below 0 or a start after the end differently.
			if (start < 0 || end > _text.Length || start > end)
				throw new Java.Lang.IndexOutOfBoundsException ($"setSpan ({start} ... {end}) ends beyond length {_text.Length}");
			_spans.Add ((what, start, end));
		}

		public override string ToString () => _text.ToString ();
	}
}

namespace Android.Text.Style
{
	[Register ("android/text/style/ForegroundColorSpan", DoNotGenerateAcw = true)]
	public class ForegroundColorSpan : Java.Lang.Object
	{
		/// <summary>
		/// The color is dropped, so the span colors nothing.
		/// </summary>
		public ForegroundColorSpan (Android.Graphics.Color color) { }

	}
}

namespace Android.Net
{
	[Register ("android/net/Uri", DoNotGenerateAcw = true)]
	public class Uri : Java.Lang.Object
	{
		protected Uri (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
