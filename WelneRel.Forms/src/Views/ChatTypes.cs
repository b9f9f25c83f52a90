namespace WelneRel.Forms.Views
{
    /// <summary>
    /// List of the different chat expanders supported.
    /// </summary>
    public enum ExpanderType 
    {
        /// <summary>
        /// Peer to peer chat list or squadmate list
        /// </summary>
        ChatList,

        /// <summary>
        /// The game recap expander, show game recap
        /// data to the orchestrator
        /// </summary>
        GameResult
    };

    /// <summary>
    /// Chat channel mode.
    /// </summary>
    public enum ChatChannelMode
    {
        /// <summary>
        /// show chat toggle, minimal chat overlay
        /// </summary>
        Minimized,

        /// <summary>
        /// minimal chat overlay displaying 
        /// status, last message and toast notification
        /// </summary>
        MiniChat,

        /// <summary>
        /// FullChat overlay displaying freeform text 
        /// input capailities and a chat conversation view.
        /// </summary>
        FullChat
    };

    /// <summary>
    /// Kind of chat.
    /// </summary>
    public enum ChatType
    {
        /// <summary>
        /// Direct chat
        /// </summary>
        Direct,

        /// <summary>
        /// Crew chat
        /// </summary>
        Crew,

        /// <summary>
        /// Friend chat
        /// </summary>
        Friend,

        /// <summary>
        /// Invite
        /// </summary>
        Invite,

        /// <summary>
        /// Notification
        /// </summary>
        Notification
    };
}
