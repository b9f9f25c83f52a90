/*
 * An abstract logging sink. Log is for debug detail, Important is for messages kept in every
 * build, and it offers an optional writer and crash text.
 */
using System.Diagnostics;
using System.IO;

namespace WelneRel.Core.Models
{
    public abstract class Logger
    {
        #region Normal
        /// <summary>
        /// Conditional DEBUG removes calls to Log from callers compiled without the DEBUG symbol,
        /// so their arguments are not evaluated there.
        /// </summary>
        [Conditional("DEBUG")]
        public abstract void Log(string value);
        [Conditional("DEBUG")]
        public abstract void Log(string format, params object[] args);
        #endregion

        #region Important
        public abstract void Important(string value);
        public abstract void Important(string format, params object[] args);
        #endregion

        public virtual TextWriter Out => null;

        public virtual string CrashLogText { get; }
    }
}
