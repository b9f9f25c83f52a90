/*
 * Lets a card show a details view in place of itself by swapping the content of the lazy container
 * that holds the card.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShopNormalView : Border
	{
		private ShopDetailsView _shopDetailsView;

		public ShopNormalView()
		{
			InitializeComponent();
		}

		private void OnBenefitsClicked(object sender, EventArgs e)
		{
			var page = (Parent as LazyContentView);
			// Built on first click and kept, so later clicks show the same details view, which
			// holds a link back to this card.
			if (_shopDetailsView == null)
			{
				_shopDetailsView = new ShopDetailsView
					{
						ShopNormalView = this,
					};
			}

			page.SetContent(_shopDetailsView);
		}
	}
}
