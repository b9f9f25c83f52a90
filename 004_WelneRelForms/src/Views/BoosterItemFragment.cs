using System.Net.Http;
using WelneRel.Forms.Xaml;
using WelneRel.Forms.ViewModel;
using WelneRel.Contracts;
using Newtonsoft.Json;
using WelneRel.Forms.Model;
using WelneRel.Forms.Cells;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
  public partial class BoosterItemFragment : MaskedContentView
  {
    public BoosterItemFragment()
    {
      // Loads the XAML layout; named elements are null until this runs.
      InitializeComponent();
    }
  }
}
