using Xamarin.Forms;
using WelneRel.Core.Implementations;
using WelneRel.Core.Services.Remote;
using static WelneRel.Forms.Services.AppService;
using System.Timers;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
	}
}
