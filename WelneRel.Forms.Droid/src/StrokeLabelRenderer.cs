/*
 * Draws a label's text as outlined text: the text is drawn as one line, centred, first with a
 * stroke paint in StrokeColor and StrokeWidth and then with a fill paint in TextColor at the same
 * position. Both paints are created when an element is first attached and are updated on property
 * changes, after which the view is invalidated to redraw. Draw skips the base drawing, so the two
 * text passes are all that is painted.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(StrokeLabel), typeof(StrokeLabelRenderer))]

namespace WelneRel.Forms.Droid
{
  public class StrokeLabelRenderer : VisualElementRenderer<StrokeLabel>
  {
    private Paint _strokePaint;
    private Paint _fillPaint;

    public StrokeLabelRenderer()
    {
      AutoPackage = false;
      // Without this, Android may skip drawing this view group, and Draw would never paint the
      // text.
      SetWillNotDraw(false);
    }

    protected override void OnElementChanged(ElementChangedEventArgs<StrokeLabel> e)
    {
      base.OnElementChanged(e);

      if(e.NewElement != null)
      {
        // The paints are created once and kept across element changes; only their colours, width
        // and font are refreshed.
        if (_strokePaint == null)
        {
          // Centre alignment makes the x passed to DrawText the horizontal middle of the text.
          _strokePaint = new Paint
          {
            AntiAlias = true,
            TextAlign = Paint.Align.Center
          };

          _strokePaint.SetStyle(Paint.Style.Stroke);
        }

        if (_fillPaint == null)
        {
          _fillPaint = new Paint
          {
            AntiAlias = true,
            TextAlign = Paint.Align.Center
          };

          _fillPaint.SetStyle(Paint.Style.Fill);
        }

        // Stroke width goes through ToDp and the text size further down through ToSp before
        // reaching the paints.
        _strokePaint.StrokeWidth = Element.StrokeWidth.ToDp();
        _strokePaint.Color = Element.StrokeColor.ToAndroid();
        _fillPaint.Color = Element.TextColor.ToAndroid();
        UpdateFont();
      }
    }

    protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.OnElementPropertyChanged(sender, e);

      // These branches use the paints, which exist only after an element has been attached.
      if (e.PropertyName == StrokeLabel.FontSizeProperty.PropertyName ||
         e.PropertyName == StrokeLabel.FontFamilyProperty.PropertyName)
      {
        UpdateFont();
        Invalidate();
      }
      else if (e.PropertyName == StrokeLabel.StrokeColorProperty.PropertyName)
      {
        _strokePaint.Color = Element.StrokeColor.ToAndroid();
        Invalidate();
      }
      else if (e.PropertyName == StrokeLabel.TextColorProperty.PropertyName)
      {
        _fillPaint.Color = Element.TextColor.ToAndroid();
        Invalidate();
      }
      else if (e.PropertyName == StrokeLabel.StrokeWidthProperty.PropertyName)
      {
        _strokePaint.StrokeWidth = Element.StrokeWidth.ToDp();
        Invalidate();
      }
    }

    void UpdateFont()
    {
      var typeface = Font.OfSize(Element.FontFamily, Element.FontSize).ToTypeface();
      _strokePaint.SetTypeface(typeface);
      _fillPaint.SetTypeface(typeface);
      // Both paints share one typeface and size, so the outline and fill glyphs line up exactly.
      _strokePaint.TextSize = _fillPaint.TextSize = Element.FontSize.ToSp();
    }

    public override void SetBackgroundColor(Android.Graphics.Color color)
    {
      // overridden to disable setting the background
    }

    public override void Draw(Canvas canvas)
    {
      // A detached element or empty text draws nothing.
      if (Element == null || string.IsNullOrEmpty(Element.Text))
        return;

      var x = (float)canvas.Width / 2;
      // Centres the text vertically: Ascent is negative, so for a height of 100, ascent -30 and
      // descent 8 the baseline is (100 - 8 + 30) / 2 = 61 and the glyphs span 31 to 69, centred on
      // 50.
      var y = (canvas.Height - _strokePaint.Descent() - _strokePaint.Ascent()) / 2;

      // The stroke pass goes first so the fill covers the inner half of the outline.
      canvas.DrawText(Element.Text, x, y, _strokePaint);
      canvas.DrawText(Element.Text, x, y, _fillPaint);
    }
  }
}
