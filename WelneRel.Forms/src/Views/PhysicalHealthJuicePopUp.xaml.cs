/*
 * Border subclass whose constructor only builds the content declared in its paired XAML.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class PhysicalHealthJuicePopUp : Border
    {
        public PhysicalHealthJuicePopUp()
        {
            // Creates the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
