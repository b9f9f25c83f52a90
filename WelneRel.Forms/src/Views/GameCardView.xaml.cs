/*
 * Shows a game card as a Xamarin.Forms grid whose image swaps in with an elastic scale animation.
 * When RunAnimation is called, it also fades in with a sound and a dust effect. Source changes
 * drive ChangeImage, CardType picks the dust color, and the constructor makes the control itself
 * the binding context of the back logo and level elements. While IsFlipped is true, a new image is
 * stored hidden at opacity zero until RunAnimation plays it in, and Reset makes it visible again.
 */
using System;

using WelneRel.Core;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class GameCardView : Grid, ICustomAnimation
	{
		/// <summary>
		/// Read once from application resources when the type initializes, so both keys must exist
		/// before any card is created or the cast fails.
		/// </summary>
		static Color CardOffensiveColor = (Color)Application.Current.Resources["GreenGradient"];
		static  Color CardDefensiveColor = (Color)Application.Current.Resources["PlusPink"];

		private const uint AnimationLength = 1000;
		private const string AnimationKey = "image_animation";

		public static readonly BindableProperty IsFlippedProperty =
			BindableProperty.Create("IsFlipped", typeof(bool), typeof(GameCardView), false, propertyChanged: null, defaultBindingMode:BindingMode.OneWay);

		public bool IsFlipped
		{
			get { return (bool)GetValue(IsFlippedProperty); }
			set { SetValue(IsFlippedProperty, value); }
		}

		public static BindableProperty RandomOpenProperty =
			BindableProperty.Create("RandomOpen", typeof(bool), typeof(GameCardView), false, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

		public bool RandomOpen
		{
			get { return (bool)GetValue(RandomOpenProperty); }
			set { SetValue(RandomOpenProperty, value); }
		}

		public static BindableProperty CardTypeProperty =
			BindableProperty.Create("CardType", typeof(GameCardType), typeof(GameCardView), GameCardType.None, propertyChanged: OnCardTypeChanged, defaultBindingMode: BindingMode.OneWay);

		private readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

		public GameCardType CardType {
			get { return (GameCardType)GetValue(CardTypeProperty); }
			set { SetValue(CardTypeProperty, value); }
		}

		public static BindableProperty SourceProperty =
			BindableProperty.Create("Source", typeof(ImageSource), typeof(GameCardView), null, propertyChanged: OnSourceChanged, defaultBindingMode: BindingMode.OneWay);

		public ImageSource Source
		{
			get { return (ImageSource)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		public static readonly BindableProperty LevelProperty =
			BindableProperty.Create("Level", typeof(double), typeof(GameCardView), 0.0, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

		public double Level {
			get { return (double)GetValue(LevelProperty); }
			set { SetValue(LevelProperty, value); }
		}

		public int SelectedLevel { get; set; }

		public static BindableProperty LogoSourceProperty =
			BindableProperty.Create("LogoSource", typeof(ImageSource), typeof(GameCardView), null, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

		public ImageSource LogoSource
		{
			get { return (ImageSource)GetValue(LogoSourceProperty); }
			set { SetValue(LogoSourceProperty, value); }
		}

		public GameCardView()
		{
			InitializeComponent();

			_cardBackLogo.BindingContext = this;
			_level.BindingContext = this;
		}

		private static void OnCardTypeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (GameCardView)bindable;

			// Any type other than Offensive, None included, gets the defensive color, and the dust
			// uses it darkened by 0.1 luminosity.
			var color = (GameCardType)newValue == GameCardType.Offensive ? CardOffensiveColor : CardDefensiveColor;
			view._dust.Colors = new[] { color.AddLuminosity(-0.1) };
		}

		private static async void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var oldSource = oldValue as FileImageSource;
			var newSource = newValue as FileImageSource;
			// Only file paths are compared, so a change between two non-file sources, whose File
			// is null on both sides, never reaches ChangeImage.
			if (!object.Equals(newSource?.File, oldSource?.File))
				await ((GameCardView) bindable).ChangeImage((ImageSource)newValue);
		}

		private async Task ChangeImage(ImageSource source) {
			var empty = SourceIsNull(source);

			// A flipped card keeps the new image but hides it, leaving the reveal to RunAnimation.
			if (IsFlipped)
			{
				_cardImage.Source = source;
				_cardImage.Opacity = 0;
				return;
			}

			// An empty source fades the old image out over 300 ms and keeps it as the image's
			// Source.
			if (empty) {
				await _cardImage.FadeTo(0, 300, Easing.CubicOut);
			} else {
				NestSkill(source);
			}
		}

		private bool SourceIsNull(ImageSource source) {
			var file = source as FileImageSource;

			// A file name containing the NullElement marker counts as empty, just like null or a
			// non-file source.
			return file == null || file.File.Contains("NullElement");
		}

		private void NestSkill(ImageSource source, bool animateOpacity = false) {
			_cardImage.Source = source;
			_cardImage.Opacity = animateOpacity ? 0 : 1;

			var animation = new Animation();

			// The fade takes the first 20 percent of the run, 0.2 × 1000 = 200 ms. Its finish
			// callback plays the unlock sound and then awaits the dust animation.
			if (animateOpacity) {
				animation.Add(
					0,
					0.2,
					new Animation(v => _cardImage.Opacity = v, 0, 1, Easing.CubicOut, async () => {
						_soundManager.PlaySound(SoundFile.UnlockSystem);

						await _dust.GetAnimation();
					})
				);
			}

			// Scale grows from 0.5 to 1 over the whole 1000 ms run.
			animation.Add(
				0,
				1,
				new Animation(v => _cardImage.Scale = v, 0.5, 1, Animations.Elastic)
			);

			// Runs on the card image at 16 ms per frame under one fixed name.
			animation.Commit(_cardImage, AnimationKey, rate: 16, length: AnimationLength);
		}

		public void Reset() {
			_cardImage.Opacity = 1;
		}

		/// <summary>
		/// Replays the image already set, with the fade, sound and dust included.
		/// </summary>
		public void RunAnimation() {
			NestSkill(_cardImage.Source, true);
		}
	}
}
