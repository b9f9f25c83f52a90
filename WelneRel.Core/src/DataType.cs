namespace WelneRel.Core
{
    /// <summary>
    /// Type of an element's value. Sent as an int. Integer is the default: properties built without
    /// a type (counts, Min, Max, Limit) are integers, and None is the unset value that reads as one.
    /// </summary>
    public enum DataType
    {
        Integer = 0,
        None = Integer,
        String = 2,
        Bool = 3,
        Time = 4,
        DateTime = 5,
    }
}
