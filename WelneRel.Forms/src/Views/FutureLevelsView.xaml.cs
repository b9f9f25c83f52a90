using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The level monument's popup: the levels ahead and what each unlocks.
    /// </summary>
    public partial class FutureLevelsView : Border
    {
        public FutureLevelsView()
        {
            InitializeComponent();
        }
    }
}
