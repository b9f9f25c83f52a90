namespace WelneRel.Core
{
    /// <summary>
    /// What a setter does with its target. Sent as an int.
    /// </summary>
    public enum Operation
    {
        Set = 0,
        Add = 1,
        Subtract = 2,
        Multiply = 3,
        Divide = 4,
        Move = 5,
        Delete = 6,
        Run = 7,
        Event = 8,
        Break = 9,
        Continue = 10,
    }
}
