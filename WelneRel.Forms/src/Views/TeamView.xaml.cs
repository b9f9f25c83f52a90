/*
 * A StackLayout view whose contents are declared in its paired XAML markup.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class TeamView : StackLayout
    {
        public TeamView()
        {
            // Loads the XAML children; they do not exist before this call.
            InitializeComponent();
        }
    }
}
