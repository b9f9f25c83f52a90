using System.Threading.Tasks;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A text field that tells whether it holds any text.
	/// </summary>
	public class ExtendedEntry : Entry
	{
		public Task<bool> IsTextEmpty()
		{
			return Task.FromResult(string.IsNullOrWhiteSpace(Text));
		}
	}
}
