namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Sequential Dialog steps support loading specific video clips.
    /// </summary>
    public enum DialogStep
    {
        /// <summary>
        /// Step order follows declaration order; values come from position, so inserting a step
        /// renumbers the later ones.
        /// </summary>
        Vid,
        Vid1,
        Vid2,
        Vid3,
        Vid4,
        Vid5
    } // DialogStep
} // WelneRel.Forms.Xaml
