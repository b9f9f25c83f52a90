namespace WelneRel.Core
{
    /// <summary>
    /// How the UI formats a value; None leaves it as is. Sent as an int.
    /// </summary>
    public enum DisplayFormat
    {
        None = 0,
        Number = 1,
        NumberCompact = 2,
        Currency = 3,
        Time = 4,
        Percent = 5,
    }
}
