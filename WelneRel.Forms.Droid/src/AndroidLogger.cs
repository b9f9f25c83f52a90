using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Writes to the Android log under one tag: Log at debug level, Important at info level.
    /// </summary>
    public class AndroidLogger : Logger
    {
        private const string Tag = "WelneRel";

        public override void Log(string value)
        {
            Android.Util.Log.Debug(Tag, value);
        }

        public override void Log(string format, params object[] args)
        {
            Android.Util.Log.Debug(Tag, format, args);
        }

        public override void Important(string value)
        {
            Android.Util.Log.Info(Tag, value);
        }

        public override void Important(string format, params object[] args)
        {
            Android.Util.Log.Info(Tag, format, args);
        }
    }
}
