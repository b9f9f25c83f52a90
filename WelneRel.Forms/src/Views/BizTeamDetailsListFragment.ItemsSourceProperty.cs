/*
 * Adds a bindable ItemsSource property to the list fragment and hands each new value straight to
 * the inner idListView.
 */
using System.Collections.Generic;
using WelneRel.Infrastructure;
using Xamarin.Forms;
using WelneRel.Business.Model;
using WelneRel.Infrastructure.Contract;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		/// <summary>
		/// The default is null, and propertyChanging runs before the value is stored, so the list
		/// view gets the new list first.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList<BizTeamDetailFragmentListitem>), typeof(BizTeamDetailsListFragment), null,
			 propertyChanging: (bindable, oldValue, newValue) =>
			 {
				 BizTeamDetailsListFragment ctl = bindable as BizTeamDetailsListFragment;
				 // If idListView is still null, the new list is stored but never passed on.
				 if (ctl.idListView != null) ctl.idListView.ItemsSource = newValue as IList<BizTeamDetailFragmentListitem>;
			 }
		 );
		public IList<BizTeamDetailFragmentListitem> ItemsSource
		{
			get { return (IList<BizTeamDetailFragmentListitem>)GetValue (ItemsSourceProperty); }
			set { SetValue (ItemsSourceProperty, value); }
		}
	}
}
