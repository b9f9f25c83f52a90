using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The daily gift popup: today's gift, collected once it is ready, and the time to the next.
    /// </summary>
    public partial class DailyGiftView : Border
    {
        public DailyGiftView()
        {
            InitializeComponent();
        }
    }
}
