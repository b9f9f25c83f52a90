using System;

namespace WelneRel.Core
{
    /// <summary>
    /// The game server is down for maintenance; its Reason names the MaintenanceMode text for the player.
    /// </summary>
    public class MaintenanceException : ReasonException
    {
        public MaintenanceException(string message) : base(new Reason(message, "MaintenanceMode"))
        {
        }
    }
}
