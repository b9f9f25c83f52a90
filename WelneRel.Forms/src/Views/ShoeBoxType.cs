namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Supported shoe box types
    /// </summary>
    public enum ShoeBoxType
    {
        /// <summary> Free box </summary>
        FreeBox,

        /// <summary> Backpack </summary>
        Backpack,

        /// <summary> Level up </summary>
        LevelUp
    } // ShoeBoxType
} // WelneRel.Forms.Views
