/*
 * Xamarin.Forms view built entirely from its paired XAML markup.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class CrewDonationsView : MaskedContentView
	{
		public CrewDonationsView ()
		{
			// Named XAML elements stay null until this call.
			InitializeComponent ();
		}
	}
}
