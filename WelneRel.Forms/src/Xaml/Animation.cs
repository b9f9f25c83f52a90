using System;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Type of Animation supported in standard library
    /// </summary>
    [Flags]
    public enum AnimationType {
        /// <summary>
        /// Each type owns one bit so several can combine, e.g. FadeIn | Scale = 0x3; a new member
        /// needs the next unused bit.
        /// </summary>
        None        = 0x00000,
        FadeIn      = 0x00001,
        Scale       = 0x00002,
        TranslateX  = 0x00004,
        TranslateY  = 0x00008,
        Rotate      = 0x00010,
        Appear      = 0x00020,
        
        // Custom Animations
        Shake       = 0x00040,
        Pulse       = 0x00080,
        Spin        = 0x00100, 
        Swing       = 0x00200,
        RotateX     = 0x00400,
        RotateY     = 0x00800,
        Wave        = 0x01000,
        Swipe       = 0x02000,
        Custom      = 0x04000,
        Blink       = 0x08000,
        Drop        = 0x10000,

        /// <summary>
        /// Gone takes its own bit past Drop, so it combines with the others like any other flag.
        /// </summary>
        Gone        = 0x20000
    } // AnimationType

    /// <summary>
    /// Animation Parameters to support configuring
    /// the animation.
    /// </summary>
    [Flags]
    public enum AnimationParameters {
        /// <summary>
        /// Default is zero, so it means no flag set; each Disabled flag turns off one property,
        /// e.g. OpacityDisabled | ScaleDisabled = 0x3.
        /// </summary>
        Default             = 0x0000,
        OpacityDisabled     = 0x0001,
        ScaleDisabled       = 0x0002,
        TranslationXDisabled = 0x0004,
        TranslationYDisabled = 0x0008
    }

    /// <summary>
    /// Direction to animate
    /// </summary>
    public enum AnimationDirection {
        Right, Left
    } // AnimationDirection
} // WelneRel.Forms.Xaml
