using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class ChatterFragment : Grid
    {
    }
}
