using System.Threading.Tasks;
namespace WelneRel.Forms
{
    /// <summary>
    /// Keyboard service method to obtain keyboard container size
    /// </summary>
    public interface IKeyboardService
    {
        /// <summary>
        /// Get the keyboard container height
        /// </summary>
        /// <returns>The height.</returns>
        Task<double> GetHeight();
    }
}
