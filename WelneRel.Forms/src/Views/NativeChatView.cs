using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A chat conversation: the platform renderer lists the message elements of ItemsSource
	/// (Name, Message, Level, SentTime) as they arrive.
	/// </summary>
	public class NativeChatView : View
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(SafeObservableCollection<ElementViewModel>), typeof(NativeChatView), null);

		public SafeObservableCollection<ElementViewModel> ItemsSource
		{
			get { return (SafeObservableCollection<ElementViewModel>)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}
	}
}
