/*
 * In-memory settings store keyed by file name; values last only as long as this instance.
 */
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace WelneRel.Core.Models
{
	public class DefaultSettings : ISettings
	{
		private ConcurrentDictionary<string, object> _settings = new ConcurrentDictionary<string, object>();

		/// <summary>
		/// A missing key returns a fresh new T that is not stored; a stored value of another type
		/// makes the cast throw InvalidCastException.
		/// </summary>
		public Task<T> Read<T>(string fileName) where T : new()
		{
			object obj;
			if (_settings.TryGetValue(fileName, out obj))
			{
				return Task.FromResult((T)obj);
			}
			return Task.FromResult(new T());
		}

		public Task Write<T>(string fileName, T obj) where T : new()
		{
			_settings[fileName] = obj;
			return Task.FromResult(true);
		}
	}
}
