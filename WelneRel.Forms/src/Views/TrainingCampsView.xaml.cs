/*
 * A StackLayout view whose contents are declared in its paired XAML.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class TrainingCampsView : StackLayout
    {
        public TrainingCampsView()
        {
            // Builds the XAML-declared children; they are missing until this runs.
            InitializeComponent();
        }
    }
}
