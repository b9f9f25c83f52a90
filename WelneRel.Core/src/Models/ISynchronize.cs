namespace WelneRel.Core.Models
{
	/// <summary>
	/// Access to the main (UI) thread.
	/// </summary>
	public interface ISynchronize
	{
		bool IsInvokeRequired { get; }
		void BeginInvokeOnMainThread(System.Action action);
	}
}
