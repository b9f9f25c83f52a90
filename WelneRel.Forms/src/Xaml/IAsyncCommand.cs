using System.Threading.Tasks;
using System.Windows.Input;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Async command interface
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Implement to provide command execute via async call.
        /// </summary>
        /// <returns>Returns an async task.</returns>
        /// <param name="parameter">Command parameter.</param>
        Task ExecuteAsync(object parameter = null);
    }
}
