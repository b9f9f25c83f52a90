/*
 * Builds a header segment control with one segment per store, labeled with the store's text plus "
 * Deals", where tapping a segment selects its store.
 */
using System.Collections.Generic;

using Xamarin.Forms;

using WelneRel.Core.Model;
using WelneRel.Forms.Xaml;
using WelneRel.Forms.Controls;

namespace WelneRel.Forms.Views
{
	public partial class DealsFragment : MaskedContentView
	{
		public DealsFragment ()
		{
			InitializeComponent ();

			headerSegment.OnCreateSegment += (seg, ignore) => seg.Text = ignore.ToString () + " Deals";

			headerSegment.OnCreateSegment += (seg, data) => {

				seg.CommandParameter = data;

				var tappedGesture = new TapGestureRecognizer ();
				tappedGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding ("CommandParameter", source: seg));
				// The gesture's parameter is bound to the segment's CommandParameter, so the
				// command receives that segment's store and makes it the selected item.
				tappedGesture.Command = new Command (o => headerSegment.SelectedItem = o);

				seg.GestureRecognizers.Add (tappedGesture);
			};

			List<Store> stores = new List<Store> () {
				new Store ("Bargain Foods"),
				new Store ("Aldi"),
				new Store ("Gelsons"),
				new Store ("Sprouts")
			};
			headerSegment.ItemsSource = stores;
			// Selects the first store, after the item list has been assigned.
			headerSegment.SelectedItem = stores[0];
		}
	}
}
