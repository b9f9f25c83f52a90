using System;
using System.Runtime.Serialization;

namespace WelneRel.Core
{
    /// <summary>
    /// Why something failed. UserMessage is a localisation key shown to the player; without one
    /// the failure counts as a crash.
    /// </summary>
    [DataContract]
    public class Reason
    {
        public Reason()
        {
        }

        public Reason(string message)
        {
            Message = message;
        }

        public Reason(string message, string userMessage)
        {
            Message = message;
            UserMessage = userMessage;
        }

        public Reason(Exception exception)
        {
            Message = exception.Message;
            UserMessage = (exception as ReasonException)?.Reason?.UserMessage;
            StackTrace = exception.StackTrace;
        }

        [DataMember(EmitDefaultValue = false)]
        public string Message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UserMessage { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string StackTrace { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
