using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The hired business-team member of the bound Player.BizTeam position: name and description.
    /// </summary>
    public partial class BizTeamMemberProfileView : StackLayout
    {
        public BizTeamMemberProfileView()
        {
            InitializeComponent();
        }
    }
}
