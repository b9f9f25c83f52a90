/*
 * Draws a translucent dark overlay across the view with a circular hole around the element's
 * current button. Touches are inspected before dispatch: a touch inside the button, or any touch
 * when there is no button, hides the overlay and passes through, while any other touch shows the
 * overlay around the button and is consumed. The hole is a clip path, rebuilt only when visibility
 * or the button bounds change.
 */
using Android.Content;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using AView = Android.Views.View;
using Rect = Android.Graphics.Rect;
using Path = Android.Graphics.Path;
using Color = Android.Graphics.Color;
using WelneRel.Forms.Droid;
using Xamarin.Forms.Platform.Android;
using System;
using System.ComponentModel;

[assembly: ExportRenderer(typeof(SpotlightView), typeof(SpotlightViewRenderer))]

namespace WelneRel.Forms.Droid
{
  public class SpotlightViewRenderer : VisualElementRenderer<WelneRel.Forms.Xaml.SpotlightView>
  {
    /// <summary>
    /// Black at alpha 153 of 255, about 60 percent opacity.
    /// </summary>
    readonly static Color _color = Color.Argb(153, 0, 0, 0);
    bool _visible;
    Path _path = new Path();
    Rect _rect = new Rect();
    /// <summary>
    /// Reused buffer for GetLocationOnScreen, so no array is allocated on every touch.
    /// </summary>
    int[] _location = new int[2];

    public SpotlightViewRenderer()
    {
      AutoPackage = false;
      SetWillNotDraw(false);
    }

    protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.OnElementPropertyChanged(sender, e);

      // Becoming visible resets the overlay to hidden, so it appears only after the next touch
      // outside the button.
      if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName && Element.IsVisible)
      {
        _visible = false;
        Invalidate();
      }
    }
    
    void SetVisible(bool value, Rect rect = null)
    {
      // Defaults to an empty rect, so hiding also clears the stored bounds.
      if (rect == null)
        rect = new Rect();

      if (_visible != value || !_rect.IsEqualTo(rect))
      {
        _visible = value;
        _rect = rect;
        _path.Reset();
        // The radius is the larger button dimension plus a scaled 2, not half of it, so for a 100
        // by 40 button the hole reaches 100 plus that margin from the centre, well past the
        // button's edges.
        var radius = Math.Max(_rect.Width(), _rect.Height()) + 2f.Scale();
        _path.AddCircle(_rect.ExactCenterX(), _rect.ExactCenterY(), radius, Path.Direction.Ccw);
        Invalidate();
      }
    }

    public override bool DispatchTouchEvent(Android.Views.MotionEvent e)
    {
      var buttonBounds = GetButtonRect();

      // RawX and RawY are screen coordinates, matching the screen-based bounds from GetButtonRect.
      if (buttonBounds.IsEmpty || buttonBounds.Contains((int)Math.Round(e.RawX), (int)Math.Round(e.RawY)))
      {
        SetVisible(false);
        return base.DispatchTouchEvent(e);
      }

      SetVisible(true, buttonBounds);
      // Returning true consumes the touch, so nothing under the overlay receives it.
      return true;
    }

    Rect GetButtonRect()
    {
      var button = Element?.GetCurrentButton();

      if (button == null)
        return new Rect();

      var view = Platform.GetRenderer(button) as AView;

      if (view == null)
        return new Rect();

      var bounds = new Rect();
      // Bounds come from the view's on-screen position plus its size; an empty rect is returned
      // when there is no button or it has no Android view.
      view.GetLocationOnScreen(_location);
      bounds.Left = _location[0];
      bounds.Top = _location[1];
      bounds.Right = bounds.Left + view.Width;
      bounds.Bottom = bounds.Top + view.Height;
      return bounds;
    }

    protected override void OnDraw(Android.Graphics.Canvas canvas)
    {
      if (_visible && !_rect.IsEmpty)
      {
        // Difference clipping leaves the circle unpainted, so the button shows through the fill.
        canvas.ClipPath(_path, Android.Graphics.Region.Op.Difference);
        canvas.DrawColor(_color);
      }
    }
  }
}
