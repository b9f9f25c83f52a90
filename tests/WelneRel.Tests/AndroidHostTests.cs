using WelneRel.Forms.Views;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The Android host's native dialogs: a page's alert shown over the screen, taking the taps
	/// until one of its buttons answers it.
	/// </summary>
	public class AndroidHostTests
	{
		[Fact]
		public void RankingsFriendsAlertHoldsTheScreenUntilItsButtonIsTapped()
		{
			using var host = FormsHost.FinishedPlayer("Phone", h => h.Popup is PhoneView);
			host.Tap("Rankings");
			host.RunUntil(() => host.Fragment is RankingsFragment);
			host.Tap("FRIENDS");
			Assert.EndsWith("== Alert: To Be Implemented\n  label: Love the enthusiasm, but we haven't programmed this feature yet.\n  button: Cancel", host.Describe());
			Assert.False(host.Launcher.Tap("GLOBAL"));

			host.Tap("Cancel");
			Assert.DoesNotContain("== Alert", host.Describe());
			host.Tap("GLOBAL");
			host.RunUntil(() => host.Fragment is RankingsListFragment);
		}
	}
}
