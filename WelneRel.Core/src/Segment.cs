namespace WelneRel.Core
{
    /// <summary>
    /// Inclusive range of segment indices in which elements naming this segment Id are kept.
    /// </summary>
    public class Segment
    {
        public string Id { get; set; }

        public int Min { get; set; }

        public int Max { get; set; }
    }
}
