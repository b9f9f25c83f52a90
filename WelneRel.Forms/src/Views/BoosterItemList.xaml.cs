/*
 * Code-behind whose constructor builds the view from its XAML markup.
 */
namespace WelneRel.Forms.Views
{
    using WelneRel.Forms.Xaml;

    public partial class BoosterItemList : MaskedContentView
    {
        public BoosterItemList()
        {
            InitializeComponent();
        }
    }
}
