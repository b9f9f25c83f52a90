/*
 * A ScrollView with two bindable doubles, ItemWidth and ItemHeight, each defaulting to 0.0; the
 * class only stores them.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	public class PagingScrollView : ScrollView
	{
		/// <summary>
		/// The default must be the double 0.0 to match the declared type.
		/// </summary>
		public static readonly BindableProperty ItemWidthProperty = BindableProperty.Create(
			nameof(ItemWidth), typeof(double), typeof(PagingScrollView), 0.0);

		public double ItemWidth
		{
			get { return (double)GetValue(ItemWidthProperty); }
			set { SetValue(ItemWidthProperty, value); }
		}

		public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(
			nameof(ItemHeight), typeof(double), typeof(PagingScrollView), 0.0);

		public double ItemHeight
		{
			get { return (double)GetValue(ItemHeightProperty); }
			set { SetValue(ItemHeightProperty, value); }
		}
	}
}
