using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The login streak popup: the streak's days with their rewards, today's collected once.
    /// </summary>
    public partial class LoginStreakView : Border
    {
        public LoginStreakView()
        {
            InitializeComponent();
        }
    }
}
