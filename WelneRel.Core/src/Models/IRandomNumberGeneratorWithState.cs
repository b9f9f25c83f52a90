namespace WelneRel.Core.Models
{
	/// <summary>
	/// A generator whose state lives in the game state; UpdateState rereads it after the state is
	/// replaced.
	/// </summary>
	public interface IRandomNumberGeneratorWithState : IRandomNumberGenerator
	{
		void UpdateState();
	}
}
