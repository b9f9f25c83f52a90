namespace WelneRel.Forms
{
    /// <summary>
    /// Provides device specific feedback methods
    /// </summary>
    public interface IFeedbackService
    {
        /// <summary>
        /// Provide haptic device feedback
        /// </summary>
        void Feedback();

        /// <summary>
        /// Track an event for a crash log
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventInfo">Event info.</param>
        void TrackEvent(string eventName, string eventInfo);

        /// <summary>
        /// Track the occurance of an error in runltime
        /// </summary>
        /// <param name="errorReason">Error reason.</param>
        void TrackError(string errorReason);
    }
}
