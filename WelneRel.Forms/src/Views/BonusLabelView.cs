/*
 * Shows its text as one Label per character inside _stack and animates those letters into place.
 * Setting Text rebuilds the letters, which start hidden. RunAnimation then staggers a spring slide
 * and a fade-in for each letter, and plays _dust once the first letter lands. BreakAnimation stops
 * the animation and snaps every letter to its final position and full opacity. Color, size and
 * font type changes are applied to the existing letters without rebuilding them, and RunAnimation
 * relies on _stack holding exactly one child per character of Text.
 */
using System;

using WelneRel.Forms.Xaml;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BonusLabelView : Grid, ICustomAnimation
    {
        #region Fields

        /// <summary>
        /// Shared by all instances; it picks whether each letter slides in from above or below.
        /// </summary>
        static readonly Random Rnd = new Random();

        public static BindableProperty TextProperty = BindableProperty.Create(
            "Text",
            typeof(string),
            typeof(BonusLabelView),
            string.Empty,
            BindingMode.OneWay,
            propertyChanged: OnTextChanged);

        public static BindableProperty FontSizeProperty = BindableProperty.Create(
            "FontSize",
            typeof(double),
            typeof(BonusLabelView),
            ResolutionExtensions.Scale(18),
            BindingMode.OneWay,
            propertyChanged: OnFontSizeChanged);

        public static BindableProperty TextColorProperty = BindableProperty.Create(
            "TextColor",
            typeof(Color),
            typeof(BonusLabelView),
            Color.White,
            BindingMode.OneWay,
            propertyChanged: OnTextColorChanged);

        #endregion Fields

        #region Properties

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var @this = (BonusLabelView)bindable;
            // A null value becomes empty, which SetText treats as clearing every letter.
            var text = newValue != null ? newValue.ToString() : string.Empty;

            @this.SetText(text);
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var @this = (BonusLabelView)bindable;
            var size = (double)newValue;

            @this.SetFontSize(size);
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var @this = (BonusLabelView)bindable;
            var color = (Color)newValue;

            @this.SetTextColor(color);
        }

        #endregion Properties

        #region Constructors

        public BonusLabelView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        void SetText(string text)
        {
            // Old letters are removed before the blank check, so empty or whitespace text leaves
            // the view with no letters.
            _stack.Children.Clear();

            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var family = this.GetFontType();
            var size = FontSize;
            var color = TextColor;

            foreach (var letter in text)
            {
                // Each letter starts fully transparent, so the text stays invisible until
                // RunAnimation or BreakAnimation raises its opacity.
                var label = new Label
                {
                    Text = letter.ToString(),
                    FontSize = size,
                    TextColor = color,
                    Opacity = 0
                };
                
                label.SetFontType(family);

                _stack.Children.Add(label);
            }
        }

        public void RunAnimation()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                return;
            }

            var length = Text.Length;
            // Letter starts are spread over the first half of the run. With 5 letters the delay is
            // 0.1, so letter 4 starts at 0.4 and its slide ends at 0.9 of the total length.
            var delay = 0.5 / length;

            var animation = new Animation();

            for (int i = 0; i < length; i++)
            {
                var label = _stack.Children[i];
                // The offset is randomly +40 or -40 after scaling, so letters arrive from mixed
                // directions.
                var initial = (Rnd.Next(2) == 0 ? 40 : -40).Scale();
                var start = delay * i;
                var end = start + 0.5;

                animation.Add(start, end, new Animation(v => label.TranslationY = v, initial, 0, Easing.SpringOut, async () =>
                {
                    // Only the first letter's slide completion triggers the dust effect, so it
                    // plays once per run.
                    if (label == _stack.Children[0])
                    {
                        await _dust.GetAnimation();
                    }
                }));

                // The fade takes 0.4 of the run, so each letter is fully visible before its
                // 0.5-long slide settles.
                animation.Add(start, start + 0.4, new Animation(v => label.Opacity = v, 0, 1, Easing.CubicOut));
            }

            // The animation is committed under Animations.CustomAnimationKey at a 16 ms frame
            // rate, with its total length in milliseconds taken from Animations.GetLength.
            animation.Commit(this, Animations.CustomAnimationKey, 16, (uint)Animations.GetLength(this));
        }

        public void BreakAnimation()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                return;
            }

            // After the abort, each letter is forced to the resting state the animation would have
            // reached.
            Animations.AbortAnimations(this);

            foreach (var item in _stack.Children)
            {
                var label = (VisualElement)item;

                label.TranslationY = 0;
                label.Opacity = 1;
            }
        }

        void SetTextColor(Color color)
        {
            foreach (var item in _stack.Children)
            {
                var label = (Label)item;
                label.TextColor = color;
            }

            // The dust takes a slightly darker shade of the text color so that it stays
            // distinguishable.
            _dust.Colors = new[] { color.AddLuminosity(-0.1) };
        }

        /// <summary>
        /// Applies the new size to the current letters in place. New letters read FontSize when
        /// SetText creates them.
        /// </summary>
        void SetFontSize(double size)
        {
            foreach (var item in _stack.Children)
            {
                var label = (Label)item;
                label.FontSize = size;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // When the font type set on this view changes, its family is copied to every existing
            // letter, matching what SetText applies to new ones.
            if (propertyName == Fonts.FontTypeProperty.PropertyName)
            {
                var family = this.GetFontType();
                foreach (var item in _stack.Children)
                {
                    item.SetFontType(family);
                }
            }
        }

        #endregion Methods
    }
}
