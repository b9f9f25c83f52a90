using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Core;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
        #region Fields

        List<Infocard> cards = null;

        bool loadCardsStock = true;
        string keyForLoadCards = "Fixed";

        WorkoutFilterState timeline;

#if DEBUG
        double factor = 0.5;
        string tag = typeof(Data.WorkoutFragment).Name;
#else
        double factor = 1.0;
#endif
        #endregion

        #region Constructors

        public WorkoutFragment ()
		{
            InitializeComponent ();
            Log_End();
        }

        #endregion
    }
}
