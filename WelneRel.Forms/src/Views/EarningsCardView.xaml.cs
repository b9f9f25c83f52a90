/*
 * Builds the card view by loading its XAML-defined layout during construction.
 */
using WelneRel.Forms.Xaml;

using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class EarningsCardView : TemplateView
    {
        public EarningsCardView()
        {
            InitializeComponent();
        }
    }
}
