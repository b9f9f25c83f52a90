/*
 * Code-behind for a XAML bordered view whose details section a click shows or hides.
 */
using System;

using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsEventView : Xaml.Border
	{
		public PublicRelationsEventView()
		{
			// Builds _details from the XAML, which the click handler needs.
			InitializeComponent();
		}

		void OnDetailsClicked(object sender, EventArgs e)
		{
			_details.IsVisible = !_details.IsVisible;
		}
	}
}
