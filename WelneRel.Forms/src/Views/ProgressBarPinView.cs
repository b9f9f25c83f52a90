/*
 * Draws one step marker of a progress bar as two nested circles, a done image and two labels, and
 * animates between looks when its bindable State changes. Setting State triggers the change
 * callback, which dispatches to one routine per state. Empty, Active and Full capture the circles'
 * current sizes and colours, cancel any running transition under a shared key, and then
 * interpolate towards that state's targets on each animation tick. Done only swaps the labels for
 * the image. Every transition and fade uses the same 200 length.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class ProgressBarPinView
    {
        /// <summary>
        /// Length passed to every FadeTo and to the state-change animation, so labels, image and
        /// circles finish together.
        /// </summary>
        private const int AnimationLength = 200;
        /// <summary>
        /// One shared animation name lets a new state change find and cancel the previous
        /// transition before starting its own.
        /// </summary>
        private const string ChangeStateAnimationKey = "ChangeState_animation";
        public static readonly BindableProperty StepInfoProperty = BindableProperty.Create("StepInfo", typeof(string),
                                                                                          typeof(ProgressBarPinView));

        public static readonly BindableProperty StateNumberProperty = BindableProperty.Create("StepNumber", typeof(int),
                                                                                              typeof(ProgressBarPinView),
                                                                                              0);

        /// <summary>
        /// Defaults to Empty, and the change callback re-runs the state routine whenever the value
        /// changes.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindableProperty.Create("State", typeof(PinState),
                                                                                        typeof(ProgressBarPinView),
                                                                                        PinState.Empty,
                                                                                        propertyChanged: OnStateChanged);

        /// <summary>
        /// Plain properties, not bindable: they are read only when entering Active, so changing
        /// them later has no effect until the next transition to Active.
        /// </summary>
        public bool HideLabel { get; set; }
        public bool HideNumber { get; set; }
        public string StepInfo
        {
            get { return (string)GetValue(StepInfoProperty); }
            set { SetValue(StepInfoProperty, value); }
        }

        public int StepNumber
        {
            get { return (int)GetValue(StateNumberProperty); }
            set { SetValue(StateNumberProperty, value); }
        }

        public PinState State
        {
            get { return (PinState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        private double _emptyPinBorderSize;
        private double _activePinSubSize;
        private double _fullPinBorderSize;
        /// <summary>
        /// Static callback wired into StateProperty; it recovers the instance and applies the new
        /// state's visuals.
        /// </summary>
        private static void OnStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var pin = (ProgressBarPinView)bindable;

            pin.SetPinForCurrentState();
        }


        public Label InfoLabel
        {
            get { return _stepInfoLabel; }
        }

        public Label NumberLabel
        {
            get { return _stepNumberLabel; }
        }

        /// <summary>
        /// Each state has a size for the outer circle and one for the inner circle, plus the
        /// colours the outer gradient and inner circle blend towards.
        /// </summary>
        private Color _emptyPinColor = Color.White;
        private Color _emptyPinSubColor = Color.FromHex("#3FFFFD");
        private double _emtyPinSize = 16;
        private double _emtyPinSubSize = 6;

        private Color _activePinColor = Color.FromHex("#624FED");
        private Color _activePinBorderColor = Color.White;
        private double _activePinSize = 28;
        private double _activePinBorderSize = 4;

        private Color _fullPinStartColor = Color.FromHex("#4BF444");
        private Color _fullPinEndColor = Color.FromHex("#DDF957");
        private Color _fullPinSubColor = Color.White;
        private double _fullPinSize = 16;
        private double _fullPinSubSize = 6;

        /// <summary>
        /// Applies the default Empty state at construction so the circles start at the empty sizes.
        /// </summary>
        public ProgressBarPinView()
        {
            InitializeComponent();

            SetPinForCurrentState();

            _stepInfoLabel.Text = StepInfo;
        }

        /// <summary>
        /// Any PinState value not listed leaves the view untouched.
        /// </summary>
        private void SetPinForCurrentState()
        {
            switch (State)
            {
                case PinState.Empty:
                    SetPinForEmptyState();
                    break;
                case PinState.Active:
                    SetPinForActiveState();
                    break;
                case PinState.Full:
                    SetPinForFullState();
                    break;
                case PinState.Done:
                    SetPinForDoneState();
                    break;
            }
        }

        /// <summary>
        /// Shrinks both circles to the empty sizes and blends both gradient ends to one flat
        /// colour. The labels and done image fade out.
        /// </summary>
        private void SetPinForEmptyState()
        {
            // Starting values are read from the current laid-out width and colours, so
            // interrupting a half-finished transition continues from where the pin is rather than
            // jumping.
            var initialBigCircleSize = _bigCircle.Width;
            var initialSmallCircleSize = _smallCircle.Width;
            var initialBigCircleStartColor = _bigCircle.StartColor;
            var initialBigCircleEndColor = _bigCircle.EndColor;
            var initialSmallCircleStartColor = _smallCircle.StartColor;
            var initialSmallCircleEndColor = _smallCircle.EndColor;

            AnimatedHideLabels();
            _doneImage.FadeTo(0, AnimationLength);
            // Cancelling only after the starting values are captured keeps them at the interrupted
            // animation's last frame.
            TryToAbortAnimation();

            // The second callback argument is used as the blend fraction. With 0 the circle keeps
            // its captured value and with 1 it reaches the target, e.g. width 28 going to 16 is 22
            // at 0.5.
            this.Animate(ChangeStateAnimationKey, (v, s) =>
            {
                SetAnimatedSizeForCircle(_bigCircle, initialBigCircleSize, _emtyPinSize, s);
                SetAnimatedSizeForCircle(_smallCircle, initialSmallCircleSize, _emtyPinSubSize, s);
                SetColorForCircle(_bigCircle, initialBigCircleStartColor, _emptyPinColor, initialBigCircleEndColor, _emptyPinColor, s);
                SetColorForCircle(_smallCircle, initialSmallCircleStartColor, _emptyPinSubColor, initialSmallCircleEndColor, _emptyPinSubColor, s);
            }, length: AnimationLength, finished: (a, b, c) =>
            {
                // Snaps to the exact target sizes once finished, so the final size does not depend
                // on the last fraction reached. Label opacity is forced to 0 as well.
                SetSizeForCircle(_bigCircle, _emtyPinSize);
                SetSizeForCircle(_smallCircle, _emtyPinSubSize);
                HideLabels();
            });

            // Border width is set at once rather than animated, before any tick has run.
            _bigCircle.BorderWidth = _emptyPinBorderSize;
        }

        /// <summary>
        /// Grows the pin to the active size with a flat gradient and a border. It shows the number
        /// and info labels, refreshed from StepNumber and StepInfo, and fades them in only after
        /// the resize finishes.
        /// </summary>
        private void SetPinForActiveState()
        {
            var initialBigCircleSize = _bigCircle.Width;
            var initialSmallCircleSize = _smallCircle.Width;
            var initialBigCircleStartColor = _bigCircle.StartColor;
            var initialBigCircleEndColor = _bigCircle.EndColor;

            // Labels are made transparent before being shown so they stay invisible during the
            // resize and ShowLabels can fade them from 0.
            _stepNumberLabel.Opacity = 0;
            _stepNumberLabel.IsVisible = !HideNumber;
            _stepNumberLabel.Text = StepNumber.ToString();

            _stepInfoLabel.Opacity = 0;
            _stepInfoLabel.IsVisible = !HideLabel;
            _stepInfoLabel.Text = StepInfo;

            _doneImage.FadeTo(0, AnimationLength);

            TryToAbortAnimation();
            // Only the outer circle's colour is animated here; the inner circle keeps whatever
            // colour it had.
            this.Animate(ChangeStateAnimationKey, (v, s) =>
            {
                SetAnimatedSizeForCircle(_bigCircle, initialBigCircleSize, _activePinSize, s);
                SetAnimatedSizeForCircle(_smallCircle, initialSmallCircleSize, _activePinSubSize, s);
                SetColorForCircle(_bigCircle, initialBigCircleStartColor, _activePinColor, initialBigCircleEndColor, _activePinColor, s);
            }, length: AnimationLength, finished: (a, b, c) =>
            {
                ShowLabels();
                SetSizeForCircle(_bigCircle, _activePinSize);
                SetSizeForCircle(_smallCircle, _activePinSubSize);
            });

            // The border colour is set only in this state; other states change just the border
            // width.
            _bigCircle.BorderColor = _activePinBorderColor;
            _bigCircle.BorderWidth = _activePinBorderSize;
        }

        /// <summary>
        /// Like the empty transition, but the outer circle blends its two gradient ends towards
        /// different colours, so it ends as a gradient rather than a flat fill.
        /// </summary>
        private void SetPinForFullState()
        {
            var initialBigCircleSize = _bigCircle.Width;
            var initialSmallCircleSize = _smallCircle.Width;
            var initialBigCircleStartColor = _bigCircle.StartColor;
            var initialBigCircleEndColor = _bigCircle.EndColor;
            var initialSmallCircleStartColor = _smallCircle.StartColor;
            var initialSmallCircleEndColor = _smallCircle.EndColor;

            AnimatedHideLabels();
            _doneImage.FadeTo(0, AnimationLength);
            TryToAbortAnimation();
            this.Animate(ChangeStateAnimationKey, (v, s) =>
            {
                SetAnimatedSizeForCircle(_bigCircle, initialBigCircleSize, _fullPinSize, s);
                SetAnimatedSizeForCircle(_smallCircle, initialSmallCircleSize, _fullPinSubSize, s);
                // Start and end colours are blended independently, each from its own captured
                // value.
                SetColorForCircle(_bigCircle, initialBigCircleStartColor, _fullPinStartColor, initialBigCircleEndColor, _fullPinEndColor, s);
                SetColorForCircle(_smallCircle, initialSmallCircleStartColor, _fullPinSubColor, initialSmallCircleEndColor, _fullPinSubColor, s);
            }, length: AnimationLength, finished: (a, b, c) =>
            {
                SetSizeForCircle(_bigCircle, _fullPinSize);
                SetSizeForCircle(_smallCircle, _fullPinSubSize);
                HideLabels();
            });

            _bigCircle.BorderWidth = _fullPinBorderSize;
        }

        /// <summary>
        /// Hides the labels and fades the done image in from fully transparent. It does not cancel
        /// a running transition or touch circle sizes or colours.
        /// </summary>
        private void SetPinForDoneState()
        {
            AnimatedHideLabels();
            _doneImage.Opacity = 0;
            _doneImage.IsVisible = true;
            _doneImage.FadeTo(1, AnimationLength);
        }

        /// <summary>
        /// Aborts only when an animation under the shared key is running.
        /// </summary>
        private void TryToAbortAnimation()
        {
            if (this.AnimationIsRunning(ChangeStateAnimationKey))
            {
                this.AbortAnimation(ChangeStateAnimationKey);
            }
        }

        /// <summary>
        /// Fades both labels to fully opaque; callers first set their opacity to 0 and visibility.
        /// </summary>
        private void ShowLabels()
        {
            _stepNumberLabel.FadeTo(1, AnimationLength);
            _stepInfoLabel.FadeTo(1, AnimationLength);
        }

        /// <summary>
        /// Animated fade to transparent, used when leaving Active. HideLabels later forces the same
        /// end value without animation.
        /// </summary>
        private void AnimatedHideLabels()
        {
            _stepNumberLabel.FadeTo(0, AnimationLength);
            _stepInfoLabel.FadeTo(0, AnimationLength);
        }

        /// <summary>
        /// Sets opacity directly so the labels end hidden even if a fade was interrupted.
        /// </summary>
        private void HideLabels()
        {
            _stepNumberLabel.Opacity = 0;
            _stepInfoLabel.Opacity = 0;
        }

        /// <summary>
        /// Computes the interpolated diameter for the current fraction and applies it as both width
        /// and height.
        /// </summary>
        private void SetAnimatedSizeForCircle(WelneRel.Forms.Xaml.Border circle, double initialSize, double size, double increment)
        {
            var newSize = GetSize(initialSize, size, increment);
            SetSizeForCircle(circle, newSize);
        }

        /// <summary>
        /// Width and height are requested together so the border stays square.
        /// </summary>
        private void SetSizeForCircle(WelneRel.Forms.Xaml.Border circle, double size)
        {
            circle.WidthRequest = size;
            circle.HeightRequest = size;
            // A corner radius of half the side turns the square into a circle, e.g. 28 gives 14.
            circle.BorderRadius = size / 2;
        }

        /// <summary>
        /// Blends each gradient end separately from its captured colour towards its target, at the
        /// same fraction.
        /// </summary>
        private void SetColorForCircle(WelneRel.Forms.Xaml.Border circle, Color initialStartColor, Color startColor, Color initialEndColor, Color endColor, double increment)
        {
            circle.StartColor = GetColor(initialStartColor, startColor, increment);
            circle.EndColor = GetColor(initialEndColor, endColor, increment);
        }

        /// <summary>
        /// Linear interpolation: from 16 to 28 at 0.25 gives 16 + 12 × 0.25 = 19. A fraction above
        /// 1 would overshoot the target.
        /// </summary>
        private double GetSize(double startSize, double endSize, double increment)
        {
            var delta = (endSize - startSize) * increment;
            return startSize + delta;
        }

        /// <summary>
        /// Interpolates red, green and blue linearly on their double channel values, e.g. red 0.2
        /// to 1.0 at 0.5 gives 0.6.
        /// </summary>
        private Color GetColor(Color startColor, Color endColor, double increment)
        {
            var deltaR = endColor.R - startColor.R;
            var deltaG = endColor.G - startColor.G;
            var deltaB = endColor.B - startColor.B;
            // Color.FromRgb ignores the source alpha, so every blended colour comes out fully
            // opaque.
            return Color.FromRgb(startColor.R + deltaR * increment, startColor.G + deltaG * increment, startColor.B + deltaB * increment);
        }
    }
}
