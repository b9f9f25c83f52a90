using Xamarin.Forms;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// A bare game page for the memory test: only the fragment slot, with nothing else that holds
	/// on to the fragments shown in it.
	/// </summary>
	public class MemoryPage : BasePage
	{
		readonly Panel _fragment = new Panel();

		public MemoryPage()
		{
			Title = "Memory";
			BackgroundColor = Color.Teal;
			Content = _fragment;
		}

		public override Xaml.Button BackButton => null;

		public override Grid PopupGrid => null;

		public override BlurView BlurView => null;

		public override Grid TopmostPopupGrid => null;

		public override BlurView TopmostBlurView => null;

		public override View BottomNavigation => null;

		public override Panel Fragment => _fragment;

		public override TutorialDialog TutorialDialog => null;

		public override View Spinner => null;

		public override SpotlightView Spotlight => null;

		public override bool HasTutorial => false;
	}
}
