/*
 * Logger whose four overrides all do nothing, so every plain and important message, formatted or
 * not, is discarded.
 */
namespace WelneRel.Core.Models
{
    public class DebugLogger : Logger
    {
        public override void Log(string value)
        {
            
        }

        public override void Log(string format, params object[] args)
        {
            
        }

        public override void Important(string value)
        {
            
        }

        public override void Important(string format, params object[] args)
        {
            
        }
    }
}
