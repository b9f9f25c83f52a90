using System.Threading.Tasks;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Named settings documents; reading a name never written gives a new T.
	/// </summary>
	public interface ISettings
	{
		Task<T> Read<T>(string fileName) where T : new();
		Task Write<T>(string fileName, T obj) where T : new();
	}
}
