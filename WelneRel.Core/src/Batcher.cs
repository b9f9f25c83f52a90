namespace WelneRel.Core
{
    /// <summary>
    /// Work put off until the end of the current game tick; GameViewModel.Update runs it under
    /// the game lock after the UpdateMessage handlers. Nothing in this version puts work off, so
    /// a tick has nothing to flush.
    /// </summary>
    public static class Batcher
    {
        public static void Run()
        {
        }
    }
}
