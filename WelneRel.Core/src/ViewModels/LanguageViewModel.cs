/*
 * Maps an (id, tag) pair to localized text, with built-in fallback strings for error dialogs. Load
 * adds server keys but never overwrites, so the built-in entries win over server keys with the
 * same id and no tag. Lookup returns the formatted text, or the id itself when no key matches.
 * Format fills placeholders by resolving each parameter path through the game's TargetResolver,
 * and can localize a resolved value through Lookup again.
 */
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace WelneRel.Core.ViewModels
{
	public class LanguageViewModel
	{
		readonly GameViewModel _gameViewModel;
		/// <summary>
		/// An empty tag becomes null in both Load and Lookup, so "" and null find the same entry.
		/// </summary>
		readonly Dictionary<Tuple<string, string>, Key> _lookup;

		public LanguageViewModel(GameViewModel gameViewModel)
		{
			_lookup = new Dictionary<Tuple<string, string>, Key>
			{
				{
					new Tuple<string, string>("AppNeedsUpdating", null),
					new Key
					{
						Id = "AppNeedsUpdating",
						Tag = null,
						Value = "Your current application needs to be updated. Visit the app store and select upgrade.",
					}
				},
				{
					new Tuple<string, string>("MaintenanceMode", null),
					new Key
					{
						Id = "MaintenanceMode",
						Tag = null,
						Value = "The system is currently under maintenance. 😔",
					}
				},
				{
					new Tuple<string, string>("NoReasonCode", null),
					new Key
					{
						Id = "NoReasonCode",
						Tag = null,
						Value = "Keep getting this error? You can find FAQs, leave feedback, or report a bug in the Assist app.",
					}
				},
				{
					new Tuple<string, string>("NetworkIssue", null),
					new Key
					{
						Id = "NetworkIssue",
						Tag = null,
						Value = "Your device is having trouble connecting to the internet. Check your connection and try again.",
					}
				},
				{
					new Tuple<string, string>("UhOh", null),
					new Key
					{
						Id = "UhOh",
						Tag = null,
						Value = "Uh-Oh!",
					}
				},
				{
					new Tuple<string, string>("Help", null),
					new Key
					{
						Id = "Help",
						Tag = null,
						Value = "Help!",
					}
				},
				{
					new Tuple<string, string>("OK", null),
					new Key
					{
						Id = "OK",
						Tag = null,
						Value = "OK",
					}
				},
			};

			_gameViewModel = gameViewModel;
		}

		public void Load(Language language)
		{
			foreach (var key in language.Keys)
			{
				var lookup = new Tuple<string, string>(key.Id, string.IsNullOrEmpty(key.Tag) ? null : key.Tag);
				// The first key wins: duplicates within one language and keys from later Load
				// calls are skipped.
				if (!_lookup.ContainsKey(lookup))
					_lookup[lookup] = key;
			}
		}

		public string Lookup(string id, string tag = null, ElementViewModel parent = null)
		{
			var lookup = new Tuple<string, string>(id, string.IsNullOrEmpty(tag) ? null : tag);
			Key key;
			if (_lookup.TryGetValue(lookup, out key))
				return Format(key, parent);
			return id;
		}

		private string Format(Key key, ElementViewModel parent = null)
		{
			// When this returns false, the raw Value is returned without formatting.
			if (!key.ShouldSerializeParameters())
				return key.Value;

			try
			{
				var parameters = new object[key.Parameters.Count];
				for (int i = 0; i < key.Parameters.Count; ++i)
				{
					var replace = key.Parameters[i];
					var value = _gameViewModel.Resolver.Lookup(replace.Path, parent);
					if (value != null)
						value = value.Unwrap();
					if (value != null && replace.Localize)
						value = Lookup(value.ToString(), replace.Tag, parent);
					parameters[i] = value;
				}
				// E.g. Value "{0} coins" with one parameter resolving to 5 gives "5 coins"; any
				// failure is logged and the raw Value returned.
				return string.Format(key.Value, parameters);
			}
			catch (Exception e)
			{
				_gameViewModel.Logger.Important("Error formatting text: " + e);
				return key.Value;
			}
		}
	}
}
