/*
 * Builds the closet details page from its XAML, then clears the padding and sets a fixed
 * background color.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
  public partial class ClosetDetailsView
  {
    public ClosetDetailsView ()
    {
      InitializeComponent ();

      // These run after InitializeComponent, so they override any padding or color set in the
      // XAML.
      Padding = new Thickness (0d);
      BackgroundColor = Color.FromHex ("fec483");
    }
  }
}
