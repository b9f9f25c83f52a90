namespace WelneRel.Core.Models
{
	/// <summary>
	/// The platform's ads. Nothing in the engine or the screens calls it yet: the platform head
	/// registers it and drives it from its own lifecycle.
	/// </summary>
	public interface IAdService
	{
	}
}
