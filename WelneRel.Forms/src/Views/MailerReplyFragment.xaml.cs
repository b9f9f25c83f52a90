/*
 * Reply form that checks input and posts a message to a user. Both text boxes share one rule: the
 * send button is enabled only while subject and message both have text, and each box is trimmed
 * back to its limit. Sending puts the recipient from the bound element and both texts into game
 * view model parameters, then runs the mailer action through the pressed button.
 */
using System;
using WelneRel.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Extensions;

using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Sends a new fragment message to a user
	/// </summary>
	public partial class MailerReplyFragment : Grid
	{
		private const int _subjectCharacterLimit = 20;
		private const int _messageCharacterLimit = 500;
		readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		public MailerReplyFragment()
		{
			InitializeComponent();
			_subject.TextChanged += new System.EventHandler<Xamarin.Forms.TextChangedEventArgs>(SubjectTextEntered);
			_message.TextChanged += new System.EventHandler<Xamarin.Forms.TextChangedEventArgs>(MessageTextEntered);
		}


		async void OnSendClicked(object sender, EventArgs e)
		{
			// BindingContext must be an ElementViewModel with a UserID child, or the cast throws.
			ElementViewModel el = (ElementViewModel)BindingContext;
			_gameViewModel.SetParameter("_To", el.LookupChildAsString("UserID"));
			_gameViewModel.SetParameter("_Subject", _subject.Text);
			_gameViewModel.SetParameter("_Message", _message.Text);
			Reason response = await ((WelneRel.Forms.Xaml.Button)sender).RunAction("Mailer.SendMessage");
			// A null Reason means success and closes the fragment; any other result leaves the
			// form open.
			if (response == null)
				await _navigation.PopFragment();
		}

		void MessageTextEntered(object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(_subject.Text) || string.IsNullOrEmpty(_message.Text))
			{
				_sendButton.IsEnabled = false;
			}
			else
			{
				_sendButton.IsEnabled = true;
			}
			string newMsg = e.NewTextValue ?? string.Empty;
			if (newMsg.Length > _messageCharacterLimit)
			{
				// Only the last character is dropped, so 501 characters becomes 500; setting Text
				// raises TextChanged again with the shorter value.
				newMsg = newMsg.Remove(newMsg.Length - 1);
				_message.Text = newMsg;
			}
		}
		void SubjectTextEntered(object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(_subject.Text) || string.IsNullOrEmpty(_message.Text))
			{
				_sendButton.IsEnabled = false;
			}
			else
			{
				_sendButton.IsEnabled = true;
			}
			string newSubject = e.NewTextValue ?? string.Empty;
			if (newSubject.Length > _subjectCharacterLimit)
			{
				newSubject = newSubject.Remove(newSubject.Length - 1);
				_subject.Text = newSubject;
			}
		}
	}
}
