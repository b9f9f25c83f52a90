using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views {
    public partial class ProgressBarPinView : Grid {
    }
}
