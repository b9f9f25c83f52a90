/*
 * Builds the view by running InitializeComponent whenever an instance is created.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
  public partial class BizTeamPositionFragment : WelneRel.Forms.Xaml.MaskedContentView
  {
    public BizTeamPositionFragment()
    {
      InitializeComponent();
    }
  }
}
