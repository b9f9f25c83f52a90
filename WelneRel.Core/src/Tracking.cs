namespace WelneRel.Core
{
    /// <summary>
    /// When an action is sent to analytics; Default tracks top-level runs only. Sent as an int.
    /// </summary>
    public enum Tracking
    {
        Default = 0,
        Always = 1,
        Never = 2,
    }
}
