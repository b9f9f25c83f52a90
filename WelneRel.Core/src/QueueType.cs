namespace WelneRel.Core
{
    /// <summary>
    /// Parallel runs all queued actions at once; Line runs them one after another. Sent as an int.
    /// </summary>
    public enum QueueType
    {
        Parallel = 0,
        Line = 1,
    }
}
