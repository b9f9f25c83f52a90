// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: the activity that hosts a Forms application.
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V7.App;
using Xamarin.Forms.Internals;
using XApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>
	/// Hosts a Forms application and passes the activity lifecycle to it: start on the first start, sleep on stop, resume on the next start.
	/// Shows its pages, laid out in the window, and their alerts and action sheets.
	/// </summary>
	public class FormsAppCompatActivity : AppCompatActivity
	{
		readonly List<PopupDialog> _dialogs = new List<PopupDialog> ();
		XApplication _application;
		bool _started, _stopped, _layoutRequested;

		protected FormsAppCompatActivity () { }

		/// <summary>The alert or action sheet on top, or null.</summary>
		public PopupDialog Dialog => _dialogs.LastOrDefault ();

		protected void LoadApplication (XApplication application)
		{
			_application = application ?? throw new System.ArgumentNullException (nameof (application));
			XApplication.SetCurrentApplication (application);
			// What the app shows gets a renderer (is platform-enabled: a page's alerts wait until then, a view measures itself).
			application.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof (XApplication.MainPage) && application.MainPage != null) { DropModals (); ShowAll (application.MainPage); } };
			application.DescendantAdded += (sender, e) => Show (e.Element);
			application.ModalPushed += (sender, e) => ShowAll (e.Modal);
			if (application.MainPage != null)
				ShowAll (application.MainPage);
		}

		/// <summary>As on Android, a new main page gets a new platform, and the old page's modal pages go with the old one.</summary>
		void DropModals ()
		{
			// Without a platform's navigation, the application's navigation keeps the modal stack in the list it lists.
			if (_application.MainPage.Navigation.ModalStack is IList<Page> modals)
				modals.Clear ();
		}

		void ShowAll (Element element)
		{
			Show (element);
			foreach (var child in ((IElementController) element).LogicalChildren)
				ShowAll (child);
		}

		/// <summary>Renders the element; a page added asks the window for a layout.</summary>
		void Show (Element element)
		{
			if (element is VisualElement visual)
				visual.IsPlatformEnabled = true;
			if (element is Page && !_layoutRequested) {
				_layoutRequested = true;
				new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).Post (LayOut);
			}
		}

		/// <summary>The window's layout pass: the main page and the modal pages fill the screen (in dp), and lay out what they hold.</summary>
		void LayOut ()
		{
			_layoutRequested = false;
			var main = _application.MainPage;
			if (main == null)
				return;
			var metrics = Resources.DisplayMetrics;
			var screen = new Rectangle (0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
			foreach (var page in new [] { main }.Concat (main.Navigation.ModalStack)) {
				page.Layout (screen);
				page.ForceLayout ();
			}
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			MessagingCenter.Subscribe<Page, AlertArguments> (this, Page.AlertSignalName, (page, args) => Show (page, close => PopupDialog.Alert (args, close)));
			MessagingCenter.Subscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName, (page, args) => Show (page, close => PopupDialog.ActionSheet (args, close)));
		}

		/// <summary>Opens the dialog if the page is this activity's application's.</summary>
		void Show (Page page, System.Func<System.Action, PopupDialog> open)
		{
			Element root = page;
			while (root.Parent != null)
				root = root.Parent;
			if (_application == null || root != _application)
				return;
			PopupDialog dialog = null;
			dialog = open (() => _dialogs.Remove (dialog));
			_dialogs.Add (dialog);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			if (_application == null)
				return;
			if (!_started) {
				_started = true;
				_application.SendStart ();
			} else if (_stopped) {
				_stopped = false;
				_application.SendResume ();
			}
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			if (_application == null)
				return;
			_stopped = true;
			_application.SendSleep ();
		}

		protected override void OnDestroy ()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments> (this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName);
			base.OnDestroy ();
		}
	}
}
