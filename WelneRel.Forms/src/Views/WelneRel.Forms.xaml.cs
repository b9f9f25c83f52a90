/*
 * A Border view that, when benefits is clicked, puts a details view into its parent host, creating
 * it once and linking it back to this view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {
  public partial class ClosetNormalView : Border {
    private ClosetDetailsView _closetDetailsView;
    public ClosetNormalView() {
      InitializeComponent();
    }

    void OnBenefitsClicked(object sender, EventArgs e) {
      LazyContentView host = (Parent as LazyContentView);
      // Built on the first click only; later clicks show the same instance again.
      if (_closetDetailsView == null) {
        _closetDetailsView = new ClosetDetailsView {
          ClosetNormalView = this
        };
      }

      host.SetContent(_closetDetailsView);
    }
  }
}
