using System.Collections.Concurrent;

namespace WelneRel.Core
{
    /// <summary>
    /// Work put off until the end of the current game tick; GameViewModel.Update runs it under
    /// the game lock after the UpdateMessage handlers.
    /// </summary>
    public static class Batcher
    {
        private static readonly ConcurrentQueue<System.Action> _work = new ConcurrentQueue<System.Action>();

        public static void Add(System.Action work)
        {
            _work.Enqueue(work);
        }

        public static void Run()
        {
            System.Action work;
            while (_work.TryDequeue(out work))
                work();
        }
    }
}
