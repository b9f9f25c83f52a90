/*
 * Animates a button's colours, either as a pulse between two chosen colours or as a rainbow cycle.
 * The first StartGlow saves the button's own colours and angle, starts one repeating colour loop
 * and calls Animations.SetAnimation with Pulse. StopGlow aborts both and writes the saved values
 * back. With AutoGlow set, IsEnabled starts and stops the glow. Dispose aborts the animations
 * without restoring colours.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
    public class GlowButton : Button, IDisposable
    {
        /// <summary>
        /// Phase offsets in radians: the end colour runs a quarter turn ahead of the start colour,
        /// the border an eighth.
        /// </summary>
        private const double ColorShift = Math.PI / 2;
        private const double ColorBorder = Math.PI / 4;
        /// <summary>
        /// Centre 128 and width 127 keep every channel of GetColor between 1 and 255 for any sine
        /// value.
        /// </summary>
        private const double ColorCenter = 128;
        private const double ColorWidth = 127;
        /// <summary>
        /// Green and blue lag red by 120° and 240°, so the three channels peak in turn.
        /// </summary>
        private const double ColorGPh = Math.PI * 2 / 3;
        private const double ColorBPh = Math.PI * 4 / 3;
        private const double BorderAlpha = 0.3;
        private const double BorderLuminosity = 0.1;
        private const string AnimationKey = "color_glow";
        private const uint AnimationLength = 4000;
        private const uint SimpleAnimationLength = 2000;

        /// <summary>
        /// The snapshot is taken only on the first StartGlow; colours changed after that are
        /// overwritten by StopGlow with the first snapshot.
        /// </summary>
        private bool _setDefault;
        private Color _defStartColor;
        private Color _defEndColor;
        private Color _defBackColor;
        private double _defAngle;

        /// <summary>
        /// Used by the constructor before any snapshot exists.
        /// </summary>
        private Color _defBorderColor = Color.White;

        /// <summary>
        /// Per-channel start value and end-minus-start difference, in Color's 0..1 components,
        /// filled by CalculateGlowColors.
        /// </summary>
        private double _baseR;
        private double _baseG;
        private double _baseB;
        private double _difR;
        private double _difG;
        private double _difB;

        public bool AutoGlow { get; set; }
        public bool SimpleGlow { get; set; }

        private Color _startGlowColor;
        public Color StartGlowColor
        {
            get
            {
                return _startGlowColor;
            }
            set
            {
                _startGlowColor = value;
                CalculateGlowColors();
            }
        }
        private Color _endGlowColor;
        public Color EndGlowColor
        {
            get
            {
                return _endGlowColor;
            }
            set
            {
                _endGlowColor = value;
                CalculateGlowColors();
            }
        }

        public bool IsGlowing
        {
            get
            {
                return this.AnimationIsRunning(AnimationKey);
            }
        }

        public GlowButton()
        {
            ResetBorderColor();
        }

        public void StartGlow()
        {
            // Calling StartGlow while already glowing does nothing, so the snapshot and the pulse
            // are not applied twice.
            if (this.AnimationIsRunning(AnimationKey))
            {
                return;
            }

            if (!_setDefault)
            {
                _setDefault = true;
                _defStartColor = StartColor;
                _defEndColor = EndColor;
                _defBackColor = BackgroundColor;
                _defBorderColor = BorderColor;
                _defAngle = Angle;
            }
            if (SimpleGlow)
            {
                // The gradient ends are made transparent so only the animated BackgroundColor and
                // border show.
                StartColor = Color.Transparent;
                EndColor = Color.Transparent;
                StartSimpleGlowing();
            }
            else
            {
                Angle = 0;
                StartRainbowGlowing();
            }
            Animations.SetAnimation(this, AnimationType.Pulse);
        }

        private void StartSimpleGlowing()
        {
            // sin(x) goes 0, 1, 0 as x runs from 0 to π over 2000 ms, so each loop moves from
            // StartGlowColor to EndGlowColor and back.
            this.Animate(AnimationKey, (v, x) =>
            {
                var color = v.GetSimpleColor(x);
                // The lock, set, unlock, final-assignment order is the same here, in
                // StartRainbowGlowing and in StopGlow.
                v.RedrawLocked = true;
                v.SetBorderColor(color);
                v.RedrawLocked = false;
                v.BackgroundColor = color;
            }, 0, Math.PI, 16, SimpleAnimationLength, null, null, _ => true);
        }

        private void StartRainbowGlowing()
        {
            this.Animate(AnimationKey, (v, x) =>
            {
                v.RedrawLocked = true;
                // At x = 0 GetColor gives (128, 237, 18), and the end colour is that hue shifted a
                // quarter turn.
                v.SetBorderColor(v.GetColor(x + ColorBorder));
                v.EndColor = v.GetColor(x + ColorShift);
                v.RedrawLocked = false;
                v.StartColor = v.GetColor(x);
            }, 0, Math.PI * 2, 16, AnimationLength, null, null, _ => true);
        }

        public void StopGlow()
        {
            if (!this.AnimationIsRunning(AnimationKey))
            {
                return;
            }

            Animations.SetAnimation(this, null);
            this.AbortAnimation(AnimationKey);

            RedrawLocked = true;
            // In simple mode the border keeps its last animated colour. In rainbow mode the saved,
            // already adjusted border value is assigned directly rather than through
            // SetBorderColor.
            if (!SimpleGlow)
            {
                BorderColor = _defBorderColor;
            }
            Angle = _defAngle;
            BackgroundColor = _defBackColor;
            StartColor = _defStartColor;
            RedrawLocked = false;
            EndColor = _defEndColor;
        }

        private void ResetBorderColor()
        {
            SetBorderColor(_defBorderColor);
        }

        private void SetBorderColor(Color color)
        {
            // For white at full alpha this gives white with alpha 0.3.
            BorderColor = color.AddLuminosity(BorderLuminosity).MultiplyAlpha(BorderAlpha);
        }

        private Color GetColor(double v)
        {
            // The cast truncates, so sin(2π/3)·127 + 128 = 237.98 becomes 237.
            var r = (int)(Math.Sin(v) * ColorWidth + ColorCenter);
            var g = (int)(Math.Sin(v + ColorGPh) * ColorWidth + ColorCenter);
            var b = (int)(Math.Sin(v + ColorBPh) * ColorWidth + ColorCenter);
            return Color
                .FromRgb(r, g, b);
        }

        private Color GetSimpleColor(double v)
        {
            // FromRgb takes doubles here, so the 0..1 components from CalculateGlowColors are used
            // unscaled.
            var sv = Math.Sin(v);
            return
                Color
                .FromRgb(_baseR + _difR * sv,
                        _baseG + _difG * sv,
                        _baseB + _difB * sv);
        }


        private void CalculateGlowColors()
        {
            // Each setter recomputes from both current colours. Start (1,0,0) and end (0,0,1) give
            // a difference of (-1,0,1), so sv = 1 yields pure blue.
            _baseR = StartGlowColor.R;
            _baseG = StartGlowColor.G;
            _baseB = StartGlowColor.B;

            _difR = EndGlowColor.R - StartGlowColor.R;
            _difG = EndGlowColor.G - StartGlowColor.G;
            _difB = EndGlowColor.B - StartGlowColor.B;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Without AutoGlow, IsEnabled changes leave the glow as it is.
            if (!AutoGlow)
            {
                return;
            }
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                if (IsEnabled)
                {
                    StartGlow();
                }
                else
                {
                    StopGlow();
                }
            }
        }

        public void Dispose()
        {
            // Colours are not restored here, so a disposed button keeps the last animated frame.
            this.AbortAnimation(AnimationKey);
            Animations.AbortAnimations(this);
        }
    }
}
