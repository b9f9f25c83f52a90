/*
 * Code-behind that builds a MaskedContentView from its paired XAML markup.
 */
using Xamarin.Forms;

using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {
	public partial class ContractDetailsFragment : MaskedContentView {
		public ContractDetailsFragment() : base() {
			// Without this call the content declared in the XAML is never created.
			InitializeComponent();
		}
	}
}
