using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Speeds up the queue it is shown with: the SpeedUpView for that queue in a popup.
    /// </summary>
    public partial class SpeedUpPopup : Border
    {
        public SpeedUpPopup()
        {
            InitializeComponent();
        }
    }
}
