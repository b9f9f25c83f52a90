using System;

namespace WelneRel.Core
{
    /// <summary>
    /// The server no longer accepts this version of the app.
    /// </summary>
    public class AppUpdateException : Exception
    {
        public AppUpdateException(string message) : base(message)
        {
        }
    }
}
