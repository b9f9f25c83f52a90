/*
 * Holds string settings, such as Username and Password, in a dictionary. Load and Save read and
 * write it through ISettings under "Settings-" followed by Platform.Environment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core.Models;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.ViewModels
{
	public class SettingsViewModel
	{
		private readonly ISettings _settings = ServiceContainer.Resolve<ISettings>();

		public SettingsViewModel()
		{
			Settings = new Dictionary<string, string>();
		}

		public string Username
		{
			get
			{
				// Returns null when the key is absent.
				string result;
				Settings.TryGetValue("Username", out result);
				return result;
			}
			set
			{
				Settings["Username"] = value;
			}
		}

		public string Password
		{
			get
			{
				string result;
				Settings.TryGetValue("Password", out result);
				return result;
			}
			set
			{
				Settings["Password"] = value;
			}
		}

		public Dictionary<string, string> Settings { get; private set; }

		public async Task Load()
		{
			// Replaces the whole dictionary, so values set before Load are lost.
			Settings = await _settings.Read<Dictionary<string, string>>("Settings-" + Platform.Environment);
		}

		public async Task Save()
		{
			await _settings.Write("Settings-" + Platform.Environment, Settings);
		}
	}
}
