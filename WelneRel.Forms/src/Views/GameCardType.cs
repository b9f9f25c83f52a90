namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Supported card types
    /// </summary>
    public enum GameCardType
    {
        /// <summary> No cards. Basic default </summary>
        None,

        /// <summary> Offensive Card </summary>
        Offensive,
        
         /// <summary> Defensive Card </summary>
        Defensive
    } // GameCardType
} // WelneRel.Forms.Views
