namespace WelneRel.Core
{
    /// <summary>
    /// Type of an element's value; None means unset. Sent as an int.
    /// </summary>
    public enum DataType
    {
        None = 0,
        Integer = 1,
        String = 2,
        Bool = 3,
        Time = 4,
        DateTime = 5,
    }
}
