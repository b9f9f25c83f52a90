namespace WelneRel.Forms.Views
{
    /// <summary>
    /// State of a pin
    /// </summary>
    public enum PinState
    {
        /// <summary>
        /// TPin is empty
        /// </summary>
        Empty,

        /// <summary>
        /// TPin is active in Quest
        /// </summary>
        Active,

        /// <summary>
        /// TPin used to 100% complete Quest.
        /// </summary>
        Full,

        /// <summary>
        /// TPin is carried by character in done section of chat.
        /// </summary>
        Done
    }
}
