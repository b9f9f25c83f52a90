/*
 * Grid-derived view whose constructor only calls InitializeComponent to build its content.
 */
using Xamarin.Forms;  
using Xamarin.Forms.Xaml; 
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class MatchupView : Grid
    {
        public MatchupView()
        {
            InitializeComponent();
        }
    }
}
