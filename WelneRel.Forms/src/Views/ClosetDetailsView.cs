/*
 * Clicking benefits replaces the parent LazyContentView's content with a ClosetNormalView, built
 * on first click and reused after.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
  public partial class ClosetDetailsView : Border
  {
    public ClosetNormalView ClosetNormalView { get; set; }

    private void OnBenefitsClicked(object sender, EventArgs e)
    {
      LazyContentView contentView = Parent as LazyContentView;

      // Later clicks reuse the stored instance, including one assigned through the property
      // beforehand.
      if (ClosetNormalView == null)
      {
        ClosetNormalView = new ClosetNormalView();
      }

      contentView.SetContent(ClosetNormalView);
    }
  }
}
