using Xamarin.Forms;
using System.Timers;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
	}
}
