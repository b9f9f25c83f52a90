/*
 * A benefits click replaces this panel, inside its parent content view, with a ShopNormalView that
 * is built once.
 */
using System;

using WelneRel.Forms.Xaml;

using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class ShopDetailsView : Border
    {
        public ShopNormalView ShopNormalView { get; set; }

        public ShopDetailsView()
        {
            InitializeComponent();
        }

        void OnBenefitsClicked(object sender, EventArgs e)
        {
            var view = Parent as LazyContentView;

            // Built on the first click only; later clicks reuse the same instance.
            if (ShopNormalView == null)
            {
                ShopNormalView = new ShopNormalView();
            }

            view.SetContent(ShopNormalView);
        }
    }
}
