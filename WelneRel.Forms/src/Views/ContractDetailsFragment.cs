/*
 * Creates a partial view whose constructor only loads its XAML-defined layout.
 */
namespace WelneRel.Forms.Views
{
    public partial class ContractDetailsFragment : WelneRel.Forms.Xaml.MaskedContentView
    {
        public ContractDetailsFragment()
        {
            InitializeComponent();
        }
    }
}
