/*
 * Gives the nested LockedGameTemplate a link to its owning ScheduleView and an object array.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core;

namespace WelneRel.Forms.Views
{
	public partial class ScheduleView
		:Grid
	{
		sealed partial class LockedGameTemplate
		{
			/// <summary>
			/// Left null by the empty constructor.
			/// </summary>
			internal object[] parentValues;

			// Fields
			internal WelneRel.Forms.Views.ScheduleView root;

			// Methods
			public LockedGameTemplate()
			{
			}
		}
	}
}
