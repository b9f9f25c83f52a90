namespace WelneRel.Core
{
    /// <summary>
    /// Where a resource moves over time; None means it does not move. Sent as an int.
    /// </summary>
    public enum NaturalDirection
    {
        None = 0,
        Positive = 1,
        Negative = 2,
    }
}
