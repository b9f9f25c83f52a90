namespace WelneRel.Core
{
    /// <summary>
    /// Whether a text parameter is checked for curse words. Sent as an int.
    /// </summary>
    public enum CurseWordFilter
    {
        None = 0,
        Filter = 1,
    }
}
