using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms
{
    /// <summary>
    /// Allow to custom how the item is animated
    /// This will overwrite the standard animation policy
    /// </summary>
    public interface ICustomAnimation
    {
        /// <summary>
        /// Implement entire custom animation if this will
        /// overwrite the standard approach
        /// </summary>
        void RunAnimation();
    } // ICustomAnimation
} // WelneRel.Forms
