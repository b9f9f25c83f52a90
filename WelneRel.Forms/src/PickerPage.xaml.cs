/*
 * Code-behind for a XAML-defined ContentView; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms {
    public partial class PickerPage : ContentView {
		public PickerPage() {
			InitializeComponent ();
        }
	}
}
