/*
 * StackLayout view whose content is defined in its paired XAML markup.
 */
using Xamarin.Forms;

using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {    
    public partial class StylistFragment : StackLayout {
        public StylistFragment () {
            // Builds the XAML-declared children, which must exist before they are accessed.
            InitializeComponent ();
        }
    }
}
