/*
 * Holds a data template whose cells are one unit tall and show an empty view.
 */
using WelneRel.Core;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
		/// <summary>
		/// The lambda runs each time the template creates content, so cells are not shared.
		/// </summary>
		DataTemplate timerCellTemplate = new DataTemplate (() => new ViewCell { Height = 1, View = new ContentView () });
	}
}
