/*
 * Code-behind for a XAML view built on MaskedContentView that loads its markup when constructed.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
  public partial class HealthRestBoostListFragment : MaskedContentView
  {
    public HealthRestBoostListFragment()
    {
      InitializeComponent();
    }
  }
}
