namespace WelneRel.Forms
{
    /// <summary>
    /// Allow graceful platform specific exit strategy
    /// </summary>
    public interface IExitService
    {
        /// <summary>
        /// Implement exit of App as platform specific task.
        /// </summary>
        void Exit();
    }
}
