using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// Drives the application's pages and the slots of the current BasePage: a fragment stack,
	/// a popup stack, the spinner, tutorial and spotlight. The current BasePage is the topmost
	/// modal page when one is shown, else the main page.
	/// </summary>
	public class NavigationService
	{
		private readonly Application _application;
		private readonly List<Page> _modals = new List<Page>();

		public NavigationService(Application application)
		{
			_application = application;
		}

		/// <summary>True while the main page is being replaced; the platform blocks touches then.</summary>
		public static bool IsPageChanging { get; private set; }

		public BasePage BasePage => (_modals.LastOrDefault() ?? _application.MainPage) as BasePage;

		public MainPage MainPage => _application.MainPage as MainPage;

		public Page Modal => _modals.LastOrDefault();

		public View CurrentFragment => BasePage?.FragmentStack.LastOrDefault();

		public View CurrentPopup => BasePage?.PopupStack.LastOrDefault();

		public void SetMainPage<T>() where T : Page
		{
			SetMainPage(typeof(T));
		}

		/// <summary>
		/// Replaces the whole screen; open modals are dropped. Views already in the new page's
		/// Fragment panel become its root fragments.
		/// </summary>
		public void SetMainPage(Type type)
		{
			IsPageChanging = true;
			try
			{
				var page = (Page)Activator.CreateInstance(type);
				_modals.Clear();

				if (page is BasePage basePage && basePage.Fragment != null)
					basePage.FragmentStack.AddRange(basePage.Fragment.Children);

				_application.MainPage = page;
				CheckTutorial();
			}
			finally
			{
				IsPageChanging = false;
			}
		}

		public void NavigateToDemo()
		{
			_application.MainPage = new NavigationPage(new DemoStartPage());
		}

		public Task SetRootFragment<T>(object bindingContext = null) where T : View
		{
			return SetRootFragment(typeof(T), bindingContext);
		}

		public Task SetRootFragment(Type type, object bindingContext = null)
		{
			var page = GetPage(p => p.Fragment, "fragment");
			var panel = page.Fragment;
			var view = CreateView(type, bindingContext);

			while (page.FragmentStack.Count > 0)
			{
				var old = page.FragmentStack[page.FragmentStack.Count - 1];
				page.FragmentStack.RemoveAt(page.FragmentStack.Count - 1);
				panel.Children.Remove(old);
			}

			page.FragmentStack.Add(view);
			panel.Children.Add(view);
			OnNavigated(page);
			return Task.CompletedTask;
		}

		public Task PushFragment<T>(object bindingContext = null) where T : View
		{
			return PushFragment(typeof(T), bindingContext);
		}

		/// <summary>
		/// Hides the current fragment and shows a new one above it.
		/// </summary>
		public Task PushFragment(Type type, object bindingContext = null)
		{
			var page = GetPage(p => p.Fragment, "fragment");
			var view = CreateView(type, bindingContext);

			var previous = page.FragmentStack.LastOrDefault();
			if (previous != null)
				previous.IsVisible = false;

			page.FragmentStack.Add(view);
			page.Fragment.Children.Add(view);
			OnNavigated(page);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Removes the current fragment and shows the one beneath; the root fragment stays, but
		/// back on a phone app's first fragment leaves the app.
		/// </summary>
		public Task PopFragment()
		{
			var page = BasePage;
			if (page is MainAppPage && page.FragmentStack.Count < 2)
				return LeaveApp(page);

			if (page?.Fragment == null || page.FragmentStack.Count < 2)
				return Task.CompletedTask;

			RemoveTopFragment(page);
			OnNavigated(page);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Pops fragments until one of the given type is current (or only the root is left).
		/// </summary>
		public Task PopToFragment(Type type)
		{
			var page = BasePage;
			if (page?.Fragment == null)
				return Task.CompletedTask;

			while (page.FragmentStack.Count > 1 && page.FragmentStack.Last().GetType() != type)
				RemoveTopFragment(page);

			OnNavigated(page);
			return Task.CompletedTask;
		}

		public Task ShowPopup<T>(object bindingContext = null) where T : View
		{
			return ShowPopup(typeof(T), bindingContext);
		}

		/// <summary>
		/// Shows a popup over the page, behind which the page's BlurView dims it. A popup marked
		/// Navigate.IsTopmost goes into the topmost grid when the page has one. A page with no popup
		/// grid shows none.
		/// </summary>
		public Task ShowPopup(Type type, object bindingContext = null)
		{
			return ShowPopup(CreateView(type, bindingContext));
		}

		/// <summary>
		/// Shows a popup the caller makes, such as one that needs its opener.
		/// </summary>
		public Task ShowPopup(Func<View> create)
		{
			return ShowPopup(create());
		}

		private Task ShowPopup(View view)
		{
			var page = BasePage;
			if (page?.PopupGrid == null)
				return Task.CompletedTask;
			var grid = Navigate.GetIsTopmost(view) && page.TopmostPopupGrid != null ? page.TopmostPopupGrid : page.PopupGrid;

			page.PopupStack.Add(view);
			grid.Children.Add(view);
			grid.IsVisible = true;
			OnNavigated(page);
			return Task.CompletedTask;
		}

		public Task ReplacePopup<T>(object bindingContext = null) where T : View
		{
			return ReplacePopup(typeof(T), bindingContext);
		}

		public async Task ReplacePopup(Type type, object bindingContext = null)
		{
			await HidePopup();
			await ShowPopup(type, bindingContext);
		}

		/// <summary>
		/// Closes the topmost popup; a grid left without popups is hidden.
		/// </summary>
		public Task HidePopup()
		{
			var page = BasePage;
			var view = page?.PopupStack.LastOrDefault();
			if (view == null)
				return Task.CompletedTask;

			page.PopupStack.RemoveAt(page.PopupStack.Count - 1);
			if (view.Parent is Grid grid)
			{
				grid.Children.Remove(view);
				grid.IsVisible = page.PopupStack.Any(p => p.Parent == grid);
			}

			OnNavigated(page);
			return Task.CompletedTask;
		}

		public Task ShowModal<TPage, TView>(object bindingContext = null) where TPage : BasePage, new() where TView : View
		{
			return ShowModal<TPage>(typeof(TView), bindingContext);
		}

		/// <summary>
		/// Shows a new TPage modally with the view as its root fragment.
		/// </summary>
		public async Task ShowModal<TPage>(Type type, object bindingContext = null) where TPage : BasePage, new()
		{
			await PushModal(new TPage());
			await SetRootFragment(type, bindingContext);
		}

		/// <summary>
		/// Shows a page modally, or a view as the content of a plain modal page.
		/// </summary>
		public async Task ShowModal(Type type, object bindingContext = null)
		{
			var content = Activator.CreateInstance(type);
			var page = content as Page ?? new ContentPage { Content = (View)content };
			if (bindingContext != null)
				page.BindingContext = bindingContext;

			await PushModal(page);
			CheckTutorial();
		}

		public async Task HideModal()
		{
			if (_modals.Count == 0)
				return;

			_modals.RemoveAt(_modals.Count - 1);
			await _application.MainPage.Navigation.PopModalAsync(false);
			CheckTutorial();
		}

		public Task ShowSpinner()
		{
			SetSpinner(true);
			return Task.CompletedTask;
		}

		public Task HideSpinner()
		{
			SetSpinner(false);
			return Task.CompletedTask;
		}

		/// <summary>
		/// The first fragment or popup of type T on the current page, then on the main page.
		/// </summary>
		public T FindView<T>() where T : View
		{
			foreach (var page in new[] { BasePage, _application.MainPage as BasePage }.Where(p => p != null))
			{
				var view = page.FragmentStack.Concat(page.PopupStack).OfType<T>().FirstOrDefault();
				if (view != null)
					return view;
			}

			return null;
		}

		public void CheckTutorial()
		{
			BasePage?.CheckTutorial();
		}

		public Task ActivateSpotlight(Xaml.Button button)
		{
			return BasePage?.Spotlight?.Activate(button) ?? Task.CompletedTask;
		}

		public Task DeactivateSpotlight(Xaml.Button button)
		{
			return BasePage?.Spotlight?.Deactivate(button) ?? Task.CompletedTask;
		}

		/// <summary>
		/// An app the phone opened is a modal and closes; the deals app shown as the main page
		/// gives way to the main page.
		/// </summary>
		private Task LeaveApp(Page page)
		{
			if (page == Modal)
				return HideModal();

			SetMainPage<MainPage>();
			return Task.CompletedTask;
		}

		private async Task PushModal(Page page)
		{
			_modals.Add(page);
			await _application.MainPage.Navigation.PushModalAsync(page, false);
		}

		private BasePage GetPage(Func<BasePage, object> slot, string name)
		{
			var page = BasePage;
			if (page == null || slot(page) == null)
				throw new InvalidOperationException($"The current page has no {name} slot.");
			return page;
		}

		private static View CreateView(Type type, object bindingContext)
		{
			var view = (View)Activator.CreateInstance(type);
			if (bindingContext != null)
				view.BindingContext = bindingContext;
			return view;
		}

		private static void RemoveTopFragment(BasePage page)
		{
			var view = page.FragmentStack.Last();
			page.FragmentStack.RemoveAt(page.FragmentStack.Count - 1);
			page.Fragment.Children.Remove(view);
			page.FragmentStack.Last().IsVisible = true;
		}

		/// <summary>
		/// The back button shows while a fragment lies beneath the current one, and the bottom
		/// navigation hides while the current popup or fragment asks for it.
		/// </summary>
		private void OnNavigated(BasePage page)
		{
			if (page.BackButton != null)
				page.BackButton.IsVisible = page.FragmentStack.Count > 1;

			if (page.BottomNavigation != null)
			{
				var current = (View)page.PopupStack.LastOrDefault() ?? page.FragmentStack.LastOrDefault();
				page.BottomNavigation.IsVisible = current == null || !Navigate.GetHideBottomNavigation(current);
			}

			CheckTutorial();
		}

		private void SetSpinner(bool visible)
		{
			var spinner = BasePage?.Spinner;
			if (spinner != null)
				spinner.IsVisible = visible;
		}
	}
}
