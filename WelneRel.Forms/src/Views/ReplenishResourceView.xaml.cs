using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Refills the resource it is shown with (its Replenish action, paid in juice).
    /// </summary>
    public partial class ReplenishResourceView : Border
    {
        public ReplenishResourceView()
        {
            InitializeComponent();
        }
    }
}
