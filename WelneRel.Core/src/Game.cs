using System.Collections.Generic;

namespace WelneRel.Core
{
    /// <summary>
    /// A game definition with its segment ranges, split per segment by GameSegments on the server.
    /// </summary>
    public class Game
    {
        public const int MaxSegments = 10;

        public Element RootElement { get; set; }

        public List<Segment> Segments { get; set; } = new List<Segment>();
    }
}
