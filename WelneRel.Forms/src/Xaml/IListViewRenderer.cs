namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Interface to support native ListView renderers implementing
    /// ContentOffset access to help with paging dots.
    /// </summary>
    public interface IListViewRenderer
    {
        /// <summary>
        /// Gets the content offset.
        /// </summary>
        /// <value>The content offset.</value>
        double ContentOffset { get; }
    }
}
