using Xamarin.Forms;
namespace WelneRel.Forms
{
    /// <summary>
    /// Live xaml loader interface provides method to allow
    /// a Xaml view to set up to monitor XAML modifications for reloading
    /// </summary>
    public interface ILiveXamlLoader
    {
        /// <summary>
        /// Watch the specified view.
        /// </summary>
        /// <param name="view">View.</param>
        void Watch(Element view);
    }
}
