/*
 * A Xamarin.Forms view whose layout comes from its paired XAML markup.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class BankingProcessFragment : Xaml.MaskedContentView
	{
		public BankingProcessFragment ()
		{
			// Builds the XAML-declared elements, so they exist before anything uses them.
			InitializeComponent ();
		}
	}
}
