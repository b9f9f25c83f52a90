/*
 * Plain data classes that carry no behaviour and are passed through the game's Messenger; for
 * example, GameViewModel.Update publishes an UpdateMessage holding the tick time, and parameter
 * changes fire triggers that carry a value and a name.
 */
using System;
using WelneRel.Core.Models;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.ViewModels
{
    public class ErrorMessage
    {
        public Reason Reason { get; set; }
    }

    public class ApiMessage
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }

    public class SignalRMessage
    {
        public string Name { get; set; }
    }

    // UpdateMessage
    public class UpdateMessage
    {
        public DateTime Time { get; set; }
    }

    // ActionMessage
    public abstract class ActionMessage
    {
        /// <summary>
        /// The queued action state carried by both queue-related messages.
        /// </summary>
        public QueuedActionState Action { get; set; }
    }

    // QueueActionMessage
    public class QueueActionMessage : ActionMessage
    {
        public int Depth { get; set; }
    }

    // CancelActionMessage
    public class CancelActionMessage
    {
        public string Path { get; set; }
    }

    // TriggerMessage
    public class TriggerMessage
    {
        public string Path { get; set; }
        /// <summary>
        /// Holds the view model the trigger concerns, alongside its Path and the new Value.
        /// </summary>
        public BaseViewModel Target { get; set; }
        public object Value { get; set; }
    }

    // DeleteMessage
    public class DeleteMessage
    {
        public BaseViewModel Target { get; set; }
    }

    // EventMessage
    public class EventMessage
    {
        public Object ExternalId { get; set; }
        public Object Target { get; set; }
        public Object Value { get; set; }
    }

    // CloneMessage
    public class CloneMessage
    {
        public ElementViewModel Element { get; set; }
    }
}
