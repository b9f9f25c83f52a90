/*
 * Shows a dot while the binding context element's Value is above 0. It follows that element's
 * PropertyChanged events and re-checks on the main thread.
 */
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A red badge for the notification element that is its binding context; it shows while the
	/// element's value is above 0.
	/// </summary>
	public class NotificationDotView : Border
	{
		private ElementViewModel _element;

		public NotificationDotView()
		{
			IsVisible = false;
			InputTransparent = true;
			BorderWidth = 0;
			WidthRequest = HeightRequest = ResolutionExtensions.Scale(12);
			BorderRadius = ResolutionExtensions.Scale(6);
			BackgroundColor = (Color)Application.Current.Resources["RedDotColor"];
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Unsubscribing first stops the old element from updating this dot.
			if (_element != null)
				_element.PropertyChanged -= OnElementChanged;

			_element = BindingContext as ElementViewModel;
			if (_element != null)
				_element.PropertyChanged += OnElementChanged;

			Update();
		}

		private void OnElementChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only Value changes matter. Update is posted to the main thread, so visibility is set
			// there whichever thread raised the event.
			if (e.PropertyName == nameof(ElementViewModel.Value))
				Device.BeginInvokeOnMainThread(Update);
		}

		private void Update()
		{
			// Example: a Value of 3 shows the dot; 0, or no element at all, hides it.
			IsVisible = _element != null && _element.Value.ToInt() > 0;
		}
	}
}
