using System;
namespace WelneRel.Forms
{
    /// <summary>
    /// Interface provides event and method to signal completion of an animation
    /// </summary>
    public interface IAnimationComplete
    {
        /// <summary>
        /// Event called at the end of an animation
        /// </summary>
        event EventHandler AnimationComplete;

        /// <summary>
        /// Call when a custom animation has completed
        /// </summary>
        void OnAnimationComplete();
    } // IAnimationComplete
} // WelneRel.Forms
