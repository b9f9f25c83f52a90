namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Resolution service interface provides screen metric lookup methods.
    /// </summary>
    public interface IResolution
    {
        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <returns>The height.</returns>
        double GetHeight();

        /// <summary>
        /// Gets the scale factor.
        /// </summary>
        /// <returns>The scale factor.</returns>
        double GetScaleFactor();
    }
}
