namespace WelneRel.Core.Models
{
	/// <summary>
	/// Next bounds are inclusive.
	/// </summary>
	public interface IRandomNumberGenerator
	{
		string NewGuid();
		int Next(int maxValue);
		int Next(int minValue, int maxValue);
		void NextBytes(byte[] buffer);
	}
}
