namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Mode of the navigation being performed.
    /// </summary>
    public enum NavigationMode
    {
        /// <summary>
        /// The new target is a fragment to replace
        /// in the current page
        /// </summary>
        Fragment,

        /// <summary>
        /// The target is a new page.
        /// </summary>
        Page,

        /// <summary>
        /// Target is a Popup
        /// </summary>
        Popup,

        /// <summary>
        /// Target is a modal page
        /// </summary>
        Modal
    };

    /// <summary>
    /// Operation being performed for navigation
    /// </summary>
    public enum NavigationOperation
    {
        /// <summary>
        /// Forward navigation
        /// </summary>
        Forward,

        /// <summary>
        /// Back navigation
        /// </summary>
        Back,

        /// <summary>
        /// Replacement or reset navigation
        /// </summary>
        Replace,

        /// <summary>
        /// Presenting the target: the same operation as Forward
        /// </summary>
        Present = Forward
    };
}
