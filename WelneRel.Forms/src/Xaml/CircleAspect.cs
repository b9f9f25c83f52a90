using WelneRel.Forms.Views;
using Xamarin.Forms;
using WelneRel.Core;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Default circle aspect is to expand to the smallest of the
    /// available width or height.
    /// </summary>
    public enum CircleAspect { MinSize, MaxSize, Width }
} // WelneRel.Forms.Xaml
