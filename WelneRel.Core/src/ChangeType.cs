namespace WelneRel.Core
{
    /// <summary>
    /// Kind of change in a Change tree. Sent as an int.
    /// </summary>
    public enum ChangeType
    {
        Change = 0,
        Delete = 1,
    }
}
