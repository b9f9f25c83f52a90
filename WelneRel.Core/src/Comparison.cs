namespace WelneRel.Core
{
    /// <summary>
    /// How a condition compares its target with its value. Sent as an int.
    /// </summary>
    public enum Comparison
    {
        Equal = 0,
        NotEqual = 1,
        GreaterThan = 2,
        LessThan = 3,
        GreaterThanOrEqual = 4,
        LessThanOrEqual = 5,
        Contains = 6,
        DoesNotContain = 7,
        Changed = 8,
    }
}
