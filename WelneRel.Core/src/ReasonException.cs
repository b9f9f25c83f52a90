using System;

namespace WelneRel.Core
{
    /// <summary>
    /// Carries a Reason through a throw.
    /// </summary>
    public class ReasonException : Exception
    {
        public ReasonException(Reason reason)
            : base(reason?.Message)
        {
            Reason = reason;
        }

        public Reason Reason { get; }
    }
}
