/*
 * Keeps a push token in step with settings storage and refreshes the registration when a watched
 * element changes. Initialize subscribes to trigger messages on ElementPath plus ".Elements" and
 * runs UpdateTags, which loads the saved token, asks for permission and calls UpdateRegistration.
 * RegisterToken and UnregisterToken change the token and save it under the PushSettings key. In
 * this base class, permission, registration and Send do nothing.
 */
using System;
using System.Threading.Tasks;
using PCLStorage;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	public class DefaultRemoteNotifications : IRemoteNotifications
	{
		protected ISettings _settings;
		const string PushSettings = "PushSettings";
		protected GameViewModel _gameViewModel;
		protected ElementViewModel _element;
		protected string _token;
		object _handle;

		public string ElementPath { get; set; }

		public async void Initialize(GameViewModel gameViewModel)
		{
			_gameViewModel = gameViewModel;
			// With no ElementPath, nothing is subscribed or looked up and UpdateTags never runs.
			if (!string.IsNullOrEmpty(ElementPath))
			{
				_handle = _gameViewModel.Messenger.Subscribe<TriggerMessage>(ElementPath + ".Elements", OnTrigger);
				_element = _gameViewModel.Resolver.Lookup<ElementViewModel>(ElementPath);
				await UpdateTags();
			}
		}

		private async void OnTrigger(TriggerMessage message)
		{
			await UpdateTags();
		}

		private async Task UpdateTags()
		{
			if (_element == null)
			{
				_gameViewModel.Logger.Important("RemoteNotifications could not find element at path: " + ElementPath);
				return;
			}

			if (string.IsNullOrEmpty(_token))
			{
				await LoadState();
			}

			AskPermission();

			await UpdateRegistration();
		}

		public virtual async Task RegisterToken(string token)
		{
			// Reloads first so the comparison uses the saved token. A different token unregisters
			// the old one, then saves the new one and updates the registration. The same token
			// changes nothing.
			await LoadState();

			if (_token != token)
			{
				if (!string.IsNullOrEmpty(_token))
				{
					await UnregisterToken(_token);
				}
				_token = token;
				await SaveState();

				await UpdateRegistration();
			}
		}

		public virtual async Task UnregisterToken(string token)
		{
			// The token is cleared only if it matches the current one, but the state is saved
			// either way.
			if (_token == token)
			{
				_token = null;
			}
			await SaveState();
		}

		public virtual Task Send(string tagExpression, string message)
		{
			return Task.FromResult(true);
		}

		protected virtual void AskPermission()
		{
		}

		protected virtual async Task LoadState()
		{
			if (_settings == null)
			{
				_settings = ServiceContainer.Resolve<ISettings>();
			}
			var settings = await _settings.Read<State>(PushSettings);
			if (settings != null)
			{
				_token = settings.Token;
			}
			else
			{
				_token = null;
			}
		}

		protected virtual async Task SaveState()
		{
			if (_settings == null)
			{
				_settings = ServiceContainer.Resolve<ISettings>();
			}
			await _settings.Write(PushSettings, new State { Token = _token });
		}

		protected virtual Task UpdateRegistration()
		{
			return Task.FromResult(true);
		}

		class State
		{
			public string Token { get; set; }
		}
	}
}
