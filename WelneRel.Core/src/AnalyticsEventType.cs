namespace WelneRel.Core
{
    /// <summary>
    /// Kind of analytics event. Sent as an int.
    /// </summary>
    public enum AnalyticsEventType
    {
        Event = 0,
        Crash = 1,
        Screen = 2,
        StartSession = 3,
        UpdateSession = 4,
        EndSession = 5,
    }
}
