namespace WelneRel.Core
{
    /// <summary>
    /// When a queue alerts the player about a queued action. Sent as an int.
    /// </summary>
    public enum NotificationType
    {
        Completion = 0,
        NearCompletion = 1,
        Never = 2,
    }
}
