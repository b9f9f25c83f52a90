namespace WelneRel.Core
{
    /// <summary>
    /// What cancelling does with a spent requirement: Refund gives it back, Penalty keeps it. Sent as an int.
    /// </summary>
    public enum CancelAction
    {
        Refund = 0,
        Penalty = 1,
    }
}
