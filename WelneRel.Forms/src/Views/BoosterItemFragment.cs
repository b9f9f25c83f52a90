/*
 * A view whose only behaviour is building its markup-declared layout.
 */
using System.Net.Http;
using WelneRel.Forms.Xaml;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
  public partial class BoosterItemFragment : MaskedContentView
  {
    public BoosterItemFragment()
    {
      // Creates the child elements declared in markup.
      InitializeComponent();
    }
  }
}
