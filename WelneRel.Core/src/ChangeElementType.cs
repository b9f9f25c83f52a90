namespace WelneRel.Core
{
    /// <summary>
    /// Kind of element in a Change tree. Sent as an int.
    /// </summary>
    public enum ChangeElementType
    {
        Element = 0,
        Resource = 1,
    }
}
