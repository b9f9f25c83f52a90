using WelneRel.Forms.Droid;
using Xamarin.Forms;

// The renderers whose files carry no ExportRenderer line of their own.
[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.ShapeView), typeof(CircleViewRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.ImageProgressBar), typeof(ImageProgressBarRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.KerningLabel), typeof(KerningLabelRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Views.FameView), typeof(ProfilerRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.RadialGradientView), typeof(RadialGradientViewRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Xaml.TiledImage), typeof(TiledImageRenderer))]
[assembly: ExportRenderer(typeof(WelneRel.Forms.Views.NativeChatView), typeof(NativeChatViewRenderer))]
