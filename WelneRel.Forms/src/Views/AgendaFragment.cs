using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class AgendaFragment : MaskedContentView
    {
    }
}
