/*
 * Code-behind for a XAML view built on MaskedContentView; construction only loads its markup.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class RankingsPlayerFragment : MaskedContentView
    {
        public RankingsPlayerFragment()
        {
            // Builds the elements declared in the paired XAML; named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
