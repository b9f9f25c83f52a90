using Xamarin.Forms;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Declares no members of its own, so it behaves exactly like Grid.
    /// </summary>
    public class ScheduleView : Grid
    {
    }
}
