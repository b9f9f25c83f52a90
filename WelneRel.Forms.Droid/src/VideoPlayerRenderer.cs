/*
 * Hosts an AndroidVideoPlayer inside a native RelativeLayout that fills its parent, building both
 * once when the first element arrives and sizing the player to the window's visible area on every
 * element change. A debug setting, looked up through the GameViewModel's resolver, decides whether
 * touching the player stops playback and asks the element to show its dialog. The file source is
 * passed to Load on creation and again each time FileSource changes.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Views;
using Android.Widget;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Xaml;
using Path = System.IO.Path;
using Rect = Android.Graphics.Rect;
using RelativeLayout = Android.Widget.RelativeLayout;
using XFApplication = Xamarin.Forms.Application;
using XFColor = Xamarin.Forms.Color;
using XFPage = Xamarin.Forms.Page;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(VideoPlayerView), typeof(VideoPlayerRenderer))]

namespace WelneRel.Forms.Droid
{
  public class VideoPlayerRenderer : ViewRenderer<VideoPlayerView, RelativeLayout>
  {
    AndroidVideoPlayer _moviePlayer;
    /// <summary>
    /// Resolved from the ServiceContainer when the renderer is constructed, so the view model must
    /// be registered before any video view is rendered.
    /// </summary>
    readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

    public VideoPlayerRenderer()
    {
      AutoPackage = false;
    }

    protected override void OnElementChanged(ElementChangedEventArgs<VideoPlayerView> e)
    {
      base.OnElementChanged(e);

      if (Control == null)
      {
        var layout = new RelativeLayout(Context);
        layout.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        // The player receives the element at construction; later element swaps keep this same
        // player.
        _moviePlayer = new AndroidVideoPlayer(Context, Element);
        var parameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        // Centres the player vertically when its height is smaller than the layout's.
        parameters.AddRule(LayoutRules.CenterVertical);
        _moviePlayer.LayoutParameters = parameters;
        layout.AddView(_moviePlayer);

        SetNativeControl(layout);

        Load(Element.FileSource);

        // A missing config counts as debug on: the touch handler is attached when the value is
        // absent or converts to 1.
        var config = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Game.AdjustableValues.Debug");

        if (config == null || config.Value.ToInt() == 1)
        {
          // Attached only once, inside the creation branch; it reads Element at touch time, so it
          // follows element swaps and ignores touches after detachment.
          _moviePlayer.Touch += (sender, args) =>
          {
            if (Element != null)
            {
              _moviePlayer.StopPlayback();
              Element.ShowDialog();
            }
          };
        }
      }

      // Runs on every element change, including when the control already existed.
      Resize();
    }

    protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      base.OnElementPropertyChanged(sender, e);

      if (Element == null || Control == null)
        return;
      
      if (e.PropertyName == VideoPlayerView.FileSourceProperty.PropertyName)
      {
        Load(Element.FileSource);
      }
    }

    void Load(VideoFile file)
    {
      var moviePlayer = _moviePlayer;

      if (moviePlayer == null)
        return;
    }

    void Resize()
    {
      if (_moviePlayer != null)
      {
        // The existing layout parameters are changed and then reassigned, so the new size is
        // applied.
        var layoutParams = (_moviePlayer.LayoutParameters as RelativeLayout.LayoutParams);
        var view = (Context as Activity).Window.DecorView;
        var frame = new Rect();
        // The visible display frame is the part of the window not covered by system decorations
        // such as the status bar, so the player matches that area rather than the full screen.
        view.GetWindowVisibleDisplayFrame(frame);
        var holder = _moviePlayer.Holder;
        layoutParams.Height = frame.Height();
        layoutParams.Width = frame.Width();
        // The surface holder is fixed to the same size, keeping the video surface equal to the
        // view.
        holder.SetFixedSize(layoutParams.Width, layoutParams.Height);
        layoutParams.AlignWithParent = true;
        _moviePlayer.LayoutParameters = layoutParams;
      }
    }
  }
}
