using Xamarin.Forms;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// This part declares no members.
    /// </summary>
    public partial class ScheduleView : Grid
    {
    }
}
