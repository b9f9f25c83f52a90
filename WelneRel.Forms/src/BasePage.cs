using System.Collections.Generic;
using System.Linq;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// A game page. It names the slots NavigationService fills: fragments go into Fragment, popups
	/// into PopupGrid (or TopmostPopupGrid) over their BlurView, and Spinner, TutorialDialog and
	/// Spotlight lie over everything. A page without a slot returns null for it.
	/// </summary>
	public abstract class BasePage : ContentPage
	{
		/// <summary>
		/// Tutorial texts are the values of these elements, by the shown view's Theme.TutorialId.
		/// </summary>
		public const string TutorialsPath = "MELTANIALife.Player.Tutorials.";

		protected NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		internal readonly List<View> FragmentStack = new List<View>();
		internal readonly List<View> PopupStack = new List<View>();

		public abstract Xaml.Button BackButton { get; }
		public abstract Grid PopupGrid { get; }
		public abstract BlurView BlurView { get; }
		public abstract Grid TopmostPopupGrid { get; }
		public abstract BlurView TopmostBlurView { get; }
		public abstract View BottomNavigation { get; }
		public abstract Panel Fragment { get; }
		public abstract TutorialDialog TutorialDialog { get; }
		public abstract View Spinner { get; }
		public abstract SpotlightView Spotlight { get; }

		public virtual bool HasTutorial => true;

		/// <summary>
		/// Shows the tutorial text of the topmost popup, else of the current fragment, else of the
		/// page; hides the dialog when that view has no text pending.
		/// </summary>
		public void CheckTutorial()
		{
			if (!HasTutorial || TutorialDialog == null)
				return;

			var text = GetTutorialElement()?.Value.Unwrap()?.ToString();
			if (string.IsNullOrEmpty(text))
				TutorialDialog.Hide();
			else
				TutorialDialog.Show(text.Localize());
		}

		/// <summary>
		/// A tap on the dialog runs the tutorial element's Clicked action, which moves its text on
		/// (an action id can't be "Next": in a path that names the next sibling).
		/// </summary>
		protected async void OnTutorialTapped()
		{
			var next = GetTutorialElement()?.Actions.FirstOrDefault(a => a.Id == "Clicked");
			TutorialDialog?.Hide();
			if (next != null && next.IsEnabled)
				await next.Execute();
			CheckTutorial();
		}

		private ElementViewModel GetTutorialElement()
		{
			BindableObject view = PopupStack.LastOrDefault() ?? FragmentStack.LastOrDefault();
			var id = (view != null ? Theme.GetTutorialId(view) : null) ?? Theme.GetTutorialId(this);
			if (string.IsNullOrEmpty(id))
				return null;

			return ServiceContainer.Resolve<GameViewModel>().Resolver.Lookup<ElementViewModel>(TutorialsPath + id);
		}
	}
}
