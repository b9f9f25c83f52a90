namespace WelneRel.Core
{
    /// <summary>
    /// Culture used to format strings. Sent as an int.
    /// </summary>
    public enum CultureFormat
    {
        Invariant = 0,
        Current = 1,
    }
}
