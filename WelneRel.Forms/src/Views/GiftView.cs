/*
 * Builds a three-row grid: top caption, image, bottom caption. Each child binds to this view's own
 * properties, and changes to GiftAnimation apply the animation to the image.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A gift badge: an image between a top and a bottom caption. The image runs GiftAnimation.
	/// </summary>
	public class GiftView : Grid
	{
		public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(GiftView), null);
		public static readonly BindableProperty TopTextProperty = BindableProperty.Create(nameof(TopText), typeof(string), typeof(GiftView), null);
		public static readonly BindableProperty BottomTextProperty = BindableProperty.Create(nameof(BottomText), typeof(string), typeof(GiftView), null);
		/// <summary>
		/// Nullable, so null can be passed; every change passes the new value to
		/// Animations.SetAnimation for _image.
		/// </summary>
		public static readonly BindableProperty GiftAnimationProperty = BindableProperty.Create(nameof(GiftAnimation), typeof(AnimationType?), typeof(GiftView), null,
			propertyChanged: (b, o, n) => Animations.SetAnimation(((GiftView)b)._image, (AnimationType?)n));

		/// <summary>
		/// Kept as a field so the GiftAnimation callback can reach the image.
		/// </summary>
		private readonly Xaml.Image _image = new Xaml.Image();

		public GiftView()
		{
			RowSpacing = 0;
			var top = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = ResolutionExtensions.Scale(11) };
			var bottom = new Label { HorizontalTextAlignment = TextAlignment.Center, FontSize = ResolutionExtensions.Scale(11) };
			Fonts.SetFontType(top, FontType.Italic);
			Fonts.SetFontType(bottom, FontType.Italic);
			// Setting the source to this makes the children follow this view's properties whatever
			// their own binding context is.
			_image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
			top.SetBinding(Label.TextProperty, new Binding(nameof(TopText), source: this));
			bottom.SetBinding(Label.TextProperty, new Binding(nameof(BottomText), source: this));
			// Rows 0, 1 and 2 give the caption–image–caption stack.
			Children.Add(top, 0, 0);
			Children.Add(_image, 0, 1);
			Children.Add(bottom, 0, 2);
		}

		public ImageSource ImageSource { get { return (ImageSource)GetValue(ImageSourceProperty); } set { SetValue(ImageSourceProperty, value); } }
		public string TopText { get { return (string)GetValue(TopTextProperty); } set { SetValue(TopTextProperty, value); } }
		public string BottomText { get { return (string)GetValue(BottomTextProperty); } set { SetValue(BottomTextProperty, value); } }
		public AnimationType? GiftAnimation { get { return (AnimationType?)GetValue(GiftAnimationProperty); } set { SetValue(GiftAnimationProperty, value); } }
	}
}
