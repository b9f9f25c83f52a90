using System;

namespace WelneRel.Core
{
    /// <summary>
    /// The game server is down for maintenance.
    /// </summary>
    public class MaintenanceException : Exception
    {
        public MaintenanceException(string message) : base(message)
        {
        }
    }
}
