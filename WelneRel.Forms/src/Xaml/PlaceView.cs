/*
 * Shows one map place from the element in its binding context. It finds that element's
 * SystemPlacesStatus and Progress children, listens for changes to their Value, and redraws the
 * icon, its animation and the progress bar through Update on the main thread. A PlaceId change
 * also calls Update to refresh the localized name. Notification and ProgressTranslationY act
 * directly on the dot and the bar. SetAnimatedElementsVisibility lets the owner switch the icon
 * animation off and back on.
 */
using System.ComponentModel;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A place on the city map, bound to its system element: the icon for the element's
	/// SystemPlacesStatus (animated as PlaceAnimationConverter says), the place's name, a
	/// notification badge and, when the element has a Progress child, a progress bar at
	/// ProgressTranslationY.
	/// </summary>
	public class PlaceView : Button
	{
		private const string StatusId = "SystemPlacesStatus";
		private const string ProgressId = "Progress";

		public static readonly BindableProperty PlaceIdProperty = BindableProperty.Create(nameof(PlaceId), typeof(string), typeof(PlaceView), null, propertyChanged: (b, o, n) => ((PlaceView)b).Update());
		/// <summary>
		/// Any count above zero shows the dot; the number itself is not displayed.
		/// </summary>
		public static readonly BindableProperty NotificationProperty = BindableProperty.Create(nameof(Notification), typeof(int), typeof(PlaceView), 0, propertyChanged: (b, o, n) => ((PlaceView)b)._dot.IsVisible = (int)n > 0);
		public static readonly BindableProperty ProgressTranslationYProperty = BindableProperty.Create(nameof(ProgressTranslationY), typeof(double), typeof(PlaceView), 0d, propertyChanged: (b, o, n) => ((PlaceView)b)._progress.TranslationY = (double)n);

		/// <summary>
		/// Static, so every place shares one converter of each kind.
		/// </summary>
		private static readonly PlacesImageConverter _imageConverter = new PlacesImageConverter();
		private static readonly PlaceAnimationConverter _animationConverter = new PlaceAnimationConverter();

		private readonly Image _icon = new Image();
		private readonly Label _name = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End };
		private readonly Border _dot = new Border { IsVisible = false, BorderWidth = 0, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
		/// <summary>
		/// This is the fill bar from this namespace, with its default 0 to 100 range, so a Progress
		/// value of 25 fills a quarter of it.
		/// </summary>
		private readonly ProgressBar _progress = new ProgressBar { IsVisible = false, VerticalOptions = LayoutOptions.End, Margin = new Thickness(10, 0) };
		private ElementViewModel _status;
		private ElementViewModel _progressElement;

		public PlaceView()
		{
			BackgroundColor = Color.Transparent;
			HorizontalOptions = LayoutOptions.Start;
			VerticalOptions = LayoutOptions.Start;
			_name.FontSize = ResolutionExtensions.Scale(12);
			Fonts.SetFontType(_name, FontType.Italic);
			_dot.WidthRequest = _dot.HeightRequest = ResolutionExtensions.Scale(12);
			// A radius of half the 12-unit size makes the dot round.
			_dot.BorderRadius = ResolutionExtensions.Scale(6);
			// These resources are read by key and cast to Color, so Application.Current must hold
			// each one as a Color when a place is created.
			_dot.BackgroundColor = (Color)Application.Current.Resources["RedDotColor"];
			_progress.HeightRequest = ResolutionExtensions.Scale(6);
			_progress.BarColor = (Color)Application.Current.Resources["GreenGradient"];
			_progress.BackgroundColor = (Color)Application.Current.Resources["Opacity40"];
			Children.Add(_icon);
			Children.Add(_name);
			Children.Add(_progress);
			Children.Add(_dot);
		}

		public string PlaceId { get { return (string)GetValue(PlaceIdProperty); } set { SetValue(PlaceIdProperty, value); } }
		public int Notification { get { return (int)GetValue(NotificationProperty); } set { SetValue(NotificationProperty, value); } }
		public double ProgressTranslationY { get { return (double)GetValue(ProgressTranslationYProperty); } set { SetValue(ProgressTranslationYProperty, value); } }

		/// <summary>
		/// Stops or restarts the icon's animation, e.g. while the map is hidden.
		/// </summary>
		public void SetAnimatedElementsVisibility(bool isVisible)
		{
			Animations.SetAnimation(_icon, isVisible ? Animation(_status) : null);
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Unsubscribes from the previous context's elements first, so they no longer redraw
			// this view.
			if (_status != null)
				_status.PropertyChanged -= OnElementChanged;
			if (_progressElement != null)
				_progressElement.PropertyChanged -= OnElementChanged;

			var element = BindingContext as ElementViewModel;
			// Both lookups are relative to the element and either may come back null. A context
			// that is not an ElementViewModel leaves both null, which hides the bar.
			_status = element?.Game.Resolver.Lookup<ElementViewModel>("This." + StatusId, element);
			_progressElement = element?.Game.Resolver.Lookup<ElementViewModel>("This." + ProgressId, element);

			if (_status != null)
				_status.PropertyChanged += OnElementChanged;
			if (_progressElement != null)
				_progressElement.PropertyChanged += OnElementChanged;

			Update();
		}

		private void OnElementChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Value changes matter. Update is posted to the main thread because it changes
			// views, whatever thread raised the event.
			if (e.PropertyName == nameof(ElementViewModel.Value))
				Device.BeginInvokeOnMainThread(Update);
		}

		private void Update()
		{
			var status = _status?.Value.Unwrap();
			var icon = _imageConverter.Convert(status, typeof(string), this, null) as string;
			// An empty icon name from the converter clears the image.
			_icon.Source = string.IsNullOrEmpty(icon) ? null : icon;
			_name.Text = PlaceId?.Localize();
			Animations.SetAnimation(_icon, Animation(_status));

			// The bar is shown only when the element has a Progress child.
			_progress.IsVisible = _progressElement != null;
			if (_progressElement != null)
				_progress.Value = _progressElement.Value.ToDouble();
		}

		/// <summary>
		/// Gives Pulse when the status value reads Unlockable, and null otherwise.
		/// </summary>
		private static AnimationType? Animation(ElementViewModel status)
		{
			return (AnimationType?)_animationConverter.Convert(status?.Value, typeof(AnimationType?), null, null);
		}
	}
}
