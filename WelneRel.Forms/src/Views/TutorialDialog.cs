using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The tutorial overlay: a dimmed screen with a speech bubble. Its page adds the tap that moves
	/// the tutorial on to Tapper, which covers the whole dialog.
	/// </summary>
	public class TutorialDialog : Grid
	{
		private readonly Label _text;

		public TutorialDialog()
		{
			IsVisible = false;
			Tapper = new BoxView { Color = (Color)Application.Current.Resources["TutorialOverlay"] };

			_text = new Label
			{
				TextColor = (Color)Application.Current.Resources["DarkGrayText"],
				FontSize = ResolutionExtensions.Scale(16),
				HorizontalTextAlignment = TextAlignment.Center
			};

			var bubble = new Border
			{
				BackgroundColor = Color.White,
				BorderRadius = ResolutionExtensions.Scale(8),
				Padding = new Thickness(ResolutionExtensions.Scale(20)),
				Margin = new Thickness(ResolutionExtensions.Scale(30), 0),
				VerticalOptions = LayoutOptions.Center,
				InputTransparent = true
			};
			bubble.Children.Add(_text);

			Children.Add(Tapper);
			Children.Add(bubble);
		}

		public View Tapper { get; }

		public string Text => _text.Text;

		public void Show(string text)
		{
			_text.Text = text;
			IsVisible = true;
		}

		public void Hide()
		{
			IsVisible = false;
		}
	}
}
