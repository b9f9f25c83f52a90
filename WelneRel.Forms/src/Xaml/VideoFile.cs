namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Video file enumeration
    /// </summary>
    public enum VideoFile
    {
        /// <summary>
        /// None is first, so it is the default value of an unset VideoFile field.
        /// </summary>
        None,
        clip1,
        clip2,
        clip3
    }
} // WelneRel.Forms.Xaml
