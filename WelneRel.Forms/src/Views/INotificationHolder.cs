namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Implemented by views that display a notification.
    /// </summary>
    public interface INotificationHolder
    {
        /// <summary>
        /// Hides the notification.
        /// </summary>
        void HideNotification();
    }
}
