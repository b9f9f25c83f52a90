namespace WelneRel.Core
{
    /// <summary>
    /// What a full queue does with a new action. Sent as an int.
    /// </summary>
    public enum ApplyType
    {
        Add = 0,
        Replace = 1,
        Restrict = 2,
    }
}
