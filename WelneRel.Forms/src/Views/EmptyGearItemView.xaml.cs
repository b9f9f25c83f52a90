/*
 * Code-behind for a XAML-defined button view whose constructor loads its markup through
 * InitializeComponent.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class EmptyGearItemView : WelneRel.Forms.Xaml.Button
    {
        public EmptyGearItemView()
        {
            InitializeComponent();
        }
    }
}
