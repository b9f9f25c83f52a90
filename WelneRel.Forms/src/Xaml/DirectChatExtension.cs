/*
 * Lets XAML bind a command directly: the markup extension returns itself, and executing it
 * broadcasts a direct-chat ChatMessage through MessagingCenter, ignoring any parameter.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Views;

namespace WelneRel.Forms.Xaml
{
	[AcceptEmptyServiceProvider]
	public class DirectChatExtension : IMarkupExtension<ICommand>, ICommand
	{
		public event EventHandler CanExecuteChanged;

		public ICommand ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			// A new BoxView serves only as a sender of type View, so subscribers to the
			// "LazyContentView" key receive the message.
			MessagingCenter.Send<View, ChatMessage>(new BoxView(), "LazyContentView", new ChatMessage { CurrentChatType = ChatType.Direct });
		}
	}
}
