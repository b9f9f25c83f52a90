/*
 * Creates a view whose controls are built by the generated InitializeComponent call.
 */
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BankingItemsFragment : MaskedContentView
	{
		public BankingItemsFragment()
		{
			InitializeComponent();
		}
	}
}
