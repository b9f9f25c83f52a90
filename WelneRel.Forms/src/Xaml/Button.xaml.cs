/*
 * A tappable game button built on Border. It draws an optional text label and animates a scale on
 * press and release. On click it plays a sound, updates and runs its game element, then runs its
 * bound command and raises Clicked. Setting ElementId looks up an element view model and binds the
 * tutorial arrow, the enabled state and the spotlight to that element's child values; IsEnabled in
 * turn drives FadedOpacity, which fades the whole button. Touch input arrives through
 * IButtonController as Down followed by Up or Clicked, and _wasDown links a press to its release.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

using IValueConverter = Xamarin.Forms.IValueConverter;

namespace WelneRel.Forms.Xaml
{
    public class Button : Border, IButtonController
    {
        /// <summary>
        /// Text, TextColor and FontSize reach the screen only through the label bindings made in
        /// OnTextChanged; FontSize defaults to 20 and TextColor to white.
        /// </summary>
        public static readonly BindableProperty TextProperty       = BindableProperty.Create(nameof(Text),       typeof(string),                       typeof(Button), string.Empty, BindingMode.OneWay, propertyChanged: OnTextChanged);
        public static readonly BindableProperty FontSizeProperty   = BindableProperty.Create(nameof(FontSize),   typeof(double),                       typeof(Button), 20.0);
        public static readonly BindableProperty CommandProperty    = BindableProperty.Create(nameof(Command),    typeof(ICommand),                     typeof(Button), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object),          typeof(Button), null);
        public static readonly BindableProperty TextColorProperty  = BindableProperty.Create(nameof(TextColor),  typeof(Color),                      typeof(Button), Color.White);
        public static readonly BindableProperty ElementIdProperty  = BindableProperty.Create(nameof(ElementId),  typeof(string),                       typeof(Button), string.Empty, BindingMode.OneWay, propertyChanged: OnElementIdChanged);

        public static readonly BindableProperty HasTutorialArrowProperty       = BindableProperty.Create(nameof(HasTutorialArrow),     typeof(bool),    typeof(Button), false, BindingMode.OneWay, propertyChanged: OnTutorialArrowChanged);
        public static readonly BindableProperty HasSpotlightProperty           = BindableProperty.Create(nameof(HasSpotlight),         typeof(bool),    typeof(Button), false, BindingMode.OneWay, propertyChanged: OnSpotlightChanged);

        public static readonly BindableProperty ArrowTranslateXProperty        = BindableProperty.Create(nameof(ArrowTranslateX),      typeof(double),  typeof(Button), 0.0);
        public static readonly BindableProperty ArrowTranslateYProperty        = BindableProperty.Create(nameof(ArrowTranslateY),      typeof(double),  typeof(Button), 0.0);
        public static readonly BindableProperty ArrowRotateProperty            = BindableProperty.Create(nameof(ArrowRotate),          typeof(double),  typeof(Button), 0.0);
        public static readonly BindableProperty ArrowTranslationRangeProperty  = BindableProperty.Create(nameof(ArrowTranslationRange),typeof(double),  typeof(Button), 10.0);

        public static readonly BindableProperty ExclusiveTouchProperty         = BindableProperty.Create(nameof(ExclusiveTouch),typeof(bool), typeof(Button), true);
        
        public static readonly BindableProperty PlaySoundProperty        = BindableProperty.Create(nameof(PlaySound), typeof(SoundFile), typeof(Button), SoundFile.LittleButton);
        public static readonly BindableProperty PlayThemeProperty        = BindableProperty.Create(nameof(PlaySound), typeof(SoundFile), typeof(Button), SoundFile.None);
        public static readonly BindableProperty ShouldDelayArrowProperty = BindableProperty.Create(nameof(ShouldDelayArrow), typeof(bool), typeof(BonusButton), false);
        /// <summary>
        /// FadedOpacity starts at 1. The constructor binds it to IsEnabled, so its change handler
        /// runs whenever the button is enabled or disabled.
        /// </summary>
        public static readonly BindableProperty FadedOpacityProperty     = BindableProperty.Create(nameof(FadedOpacity), typeof(double), typeof(Button), 1.0, propertyChanged: OnFadedOpacityChanged);
        public static readonly BindableProperty ChangeOpacityOnEnableProperty = BindableProperty.Create(nameof(ChangeOpacityOnEnable), typeof(bool), typeof(Button), true);
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Button), false);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Button), null, propertyChanged: OnFontFamilyChanged);

        public bool ChangeOpacityOnEnable
        {
            get { return (bool)GetValue(ChangeOpacityOnEnableProperty); }
            set { SetValue(ChangeOpacityOnEnableProperty, value); }
        }

        public double FadedOpacity
        {
            get { return (double)GetValue(FadedOpacityProperty); }
            set { SetValue(FadedOpacityProperty, value); }
        }

        /// <summary>
        /// Fades the button to the new opacity using FadeTo's default length. This happens only
        /// while ChangeOpacityOnEnable is true; when it is false, enabling or disabling leaves
        /// Opacity unchanged.
        /// </summary>
        private static void OnFadedOpacityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as Button;
            if (button.ChangeOpacityOnEnable)
            {
                button.FadeTo((double) newValue);
            }
        }

        /// <summary>
        /// Maps IsEnabled to FadedOpacity: true gives 1 and false gives 0.3, so a disabled button
        /// fades to 30% opacity. It is used one-way only.
        /// </summary>
        private class IsEnabledConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (bool)value ? 1d : 0.3;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        public bool ShouldDelayArrow
        {
            get { return (bool) GetValue(ShouldDelayArrowProperty); }
            set { SetValue(ShouldDelayArrowProperty, value); }
        }

        // Called when text changes
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (Button)bindable;

            // Add text label if we have text and one doesn't exist yet
            var text = newValue as string;
            // The label is created once, on the first non-empty text. Setting the text back to
            // empty does not remove the label; it just shows empty text through its binding.
            if (!string.IsNullOrEmpty(text) && button._label == null)
            {
                var label = new Label()
                {
                    LineBreakMode = LineBreakMode.MiddleTruncation,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Fonts.SetFontType(label, FontType.Italic);

                label.SetBinding(Label.TextProperty,      new Binding("Text",       BindingMode.Default, source: button));
                label.SetBinding(Label.TextColorProperty, new Binding("TextColor",  BindingMode.Default, source: button));
                label.SetBinding(Label.FontSizeProperty,  new Binding("FontSize",   BindingMode.Default, source: button));

                // Inserting at index 0 keeps the label ahead of later children such as the
                // tutorial arrow, which AddArrow appends.
                button.Children.Insert(0, label);

                button._label = label;
                // OnFontFamilyChanged does nothing while _label is null. This call applies a
                // FontFamily that was set before the first text arrived.
                OnFontFamilyChanged(button, null, button.FontFamily);
            }
        }

        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // No family leaves the text in the button's own italic font.
            var label = ((Button)bindable)._label;
            if (label != null)
                label.FontFamily = (string)newValue ?? Fonts.GetFontFamily(FontType.Italic);
        }

        // Called when element id is set
        private static void OnElementIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (Button)bindable;

            var id = newValue as string;
            if (!string.IsNullOrEmpty(id))
            {
                // AutomationId comes only from the first non-empty id, and uses its last
                // dash-separated segment, so "Shop-Buy" gives "Buy". Later ids leave it unchanged
                // even though the element lookup reruns.
                if (!button._setAutomationId)
                {
                    button.AutomationId = id.Split('-').Last();
                    button._setAutomationId = true;
                }

                // The lookup uses the full id under the buttons prefix, so "Shop-Buy" resolves
                // "MELTANIALife.Player.Buttons.Shop-Buy". A null or empty id does nothing, so the
                // previous element and its bindings remain.
                var game = ServiceContainer.Resolve<GameViewModel>();
                var element = game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Buttons." + id);
                button.SetElement(id, element);
            }
        }

        // Called when HasTutorialArrow changes
        private static void OnTutorialArrowChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (Button)bindable;
            // Showing reuses an existing arrow. Hiding removes it at once, without the fade that
            // HideArrow uses.
            if ((bool) newValue) button.AddArrow();
            else button.RemoveArrow();
        }

        // Called when HasSpotlight changes
        private static void OnSpotlightChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (Button)bindable;
            if ((bool) newValue) button.ActivateSpotlight();
            else button.DeactivateSpotlight();
        }

        /// <summary>
        /// These converters hold no state, so one instance of each is shared by every button.
        /// </summary>
        private static readonly HasTutorialArrowConverter _hasArrowConverter = new HasTutorialArrowConverter();
        private static readonly ElementEnabledConverter _elementEnabledConverter = new ElementEnabledConverter();
        private static readonly HasSpotlightConverter _hasSpotlightConverter = new HasSpotlightConverter();
        private static readonly IsEnabledConverter _isEnabledConverter = new IsEnabledConverter();

        /// <summary>
        /// True from Down until a matching Up or a click. It keeps Up from running the release
        /// animation again after OnButtonClicked has already done so.
        /// </summary>
        private bool _wasDown;
        private bool _setAutomationId;
        private ElementViewModel _element;

        private TutorialArrow _arrow;
        private Label _label;

        /// <summary>
        /// Resolved when each button is constructed, so ISoundManager must be registered in
        /// ServiceContainer before any Button is created.
        /// </summary>
        private readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

        public event EventHandler Clicked;
        public event EventHandler TouchDown;
        public event EventHandler TouchUp;

        public Button()
        {
            // Binding the button's own IsEnabled into FadedOpacity makes every enable or disable
            // change pass through OnFadedOpacityChanged.
            this.SetBinding(FadedOpacityProperty, new Binding("IsEnabled", BindingMode.Default, _isEnabledConverter, source: this));
        }

        public ElementViewModel Element => _element;

        /// <summary>
        /// True while the button's work (RunAction, or what its screen starts) is under way.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Runs the game action at the path, relative to the button's element context, while the
        /// button is busy; returns why it failed, or null when it ran.
        /// </summary>
        public async System.Threading.Tasks.Task<Reason> RunAction(string path)
        {
            var game = ServiceContainer.Resolve<GameViewModel>();
            // The path is resolved relative to BindingContext when that is an ElementViewModel,
            // otherwise with a null context. Anything unwrapped that is not an ActionViewModel
            // counts as not found.
            var action = game.Resolver.Lookup(path, BindingContext as ElementViewModel).Unwrap() as ActionViewModel;
            // A missing action returns its Reason without ever setting IsBusy.
            if (action == null)
                return new Reason("Action not found: " + path);

            IsBusy = true;
            // The finally block clears IsBusy even when Execute throws; the exception then reaches
            // the caller.
            try
            {
                return await action.Execute();
            }
            finally
            {
                IsBusy = false;
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public string ElementId
        {
            get { return (string)GetValue(ElementIdProperty); }
            set { SetValue(ElementIdProperty, value); }
        }

        public bool HasSpotlight
        {
            get { return (bool) GetValue(HasSpotlightProperty); }
            set { SetValue(HasSpotlightProperty, value); }
        }

        public bool HasTutorialArrow
        {
            get { return (bool) GetValue(HasTutorialArrowProperty); }
            set { SetValue(HasTutorialArrowProperty, value); }
        }

        public double ArrowTranslateX
        {
            get { return (double) GetValue(ArrowTranslateXProperty); }
            set { SetValue(ArrowTranslateXProperty, value); }
        }

        public double ArrowTranslateY
        {
            get { return (double) GetValue(ArrowTranslateYProperty); }
            set { SetValue(ArrowTranslateYProperty, value); }
        }

        public double ArrowRotate
        {
            get { return (double) GetValue(ArrowRotateProperty); }
            set { SetValue(ArrowRotateProperty, value); }
        }

        public double ArrowTranslationRange
        {
            get { return (double) GetValue(ArrowTranslationRangeProperty); }
            set { SetValue(ArrowTranslationRangeProperty, value); }
        }

        public bool ExclusiveTouch
        {
            get { return (bool)GetValue(ExclusiveTouchProperty); }
            set { SetValue(ExclusiveTouchProperty, value); }
        }
        
        public SoundFile PlaySound
        {
            get { return (SoundFile)GetValue(PlaySoundProperty); }
            set { SetValue(PlaySoundProperty, value); }
        }

        public SoundFile PlayTheme
        {
            get { return (SoundFile)GetValue(PlayThemeProperty); }
            set { SetValue(PlayThemeProperty, value); }
        }

        /// <summary>
        /// Stores the element and, when one was found, binds three properties to the child elements
        /// Arrow, Disabled and Spotlight under the button's id. For example, with id "Shop", a
        /// "Shop.Disabled" value of 1 makes IsEnabled false and FadedOpacity 0.3. A null element
        /// only turns the arrow off; IsEnabled and HasSpotlight keep their earlier values.
        /// </summary>
        private void SetElement(string id, ElementViewModel element)
        {
            _element = element;
            if (_element != null)
            {
                SetBinding(HasTutorialArrowProperty, new ElementExtension
                {
                    Id = $"MELTANIALife.Player.Buttons.{id}.Arrow",
                    Path = nameof(ElementViewModel.Value),
                    Converter = _hasArrowConverter
                }.GetBinding(_element, this));

                // This binding replaces any IsEnabled value set from XAML or code while an element
                // is attached.
                SetBinding(IsEnabledProperty, new ElementExtension
                {
                    Id = $"MELTANIALife.Player.Buttons.{id}.Disabled",
                    Path = nameof(ElementViewModel.Value),
                    Converter = _elementEnabledConverter
                }.GetBinding(_element, this));

                SetBinding(HasSpotlightProperty, new ElementExtension
                {
                    Id = $"MELTANIALife.Player.Buttons.{id}.Spotlight",
                    Path = nameof(ElementViewModel.Value),
                    Converter = _hasSpotlightConverter
                }.GetBinding(_element, this));
            }
            else
            {
                HasTutorialArrow = false;
            }
        }

        /// <summary>
        /// Acts only while an arrow exists and is fully transparent, so repeated calls do not
        /// restart the fade. With ShouldDelayArrow set, the arrow jumps to 0.6 and eases to 1 over
        /// one second; otherwise it appears at once.
        /// </summary>
        public async void ShowArrow()
        {
            if (_arrow != null && _arrow.Opacity == 0)
            {
                if (ShouldDelayArrow)
                {
                    _arrow.Opacity = 0.6;
                    await _arrow.FadeTo(1, 1000, Easing.CubicOut);
                }
                else
                {
                    _arrow.Opacity = 1;
                }
            }
        }

        public async void HideArrow()
        {
            // Acts only on a fully opaque arrow, so an arrow still fading in (0.6 up to just under
            // 1) is not hidden. The fade to 0 takes 400 ms and leaves the arrow in Children.
            if (_arrow != null && _arrow.Opacity == 1)
            {
                await _arrow.FadeTo(0, 400, Easing.CubicOut);
            }
        }

        private void AddArrow()
        {
            var arrow = _arrow;
            // An existing arrow is reused. A new one follows the button's Arrow translate, range
            // and rotate properties through bindings.
            if (arrow == null)
            {
                arrow = _arrow = new TutorialArrow
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                arrow.SetBinding(TutorialArrow.ArrowTranslateXProperty, new Binding("ArrowTranslateX", source: this));
                arrow.SetBinding(TutorialArrow.ArrowTranslateYProperty, new Binding("ArrowTranslateY", source: this));
                arrow.SetBinding(TutorialArrow.ArrowTranslationRangeProperty, new Binding("ArrowTranslationRange", source: this));
                arrow.SetBinding(TutorialArrow.ArrowRotateProperty, new Binding("ArrowRotate", source: this));

                // Starting at 0 meets ShowArrow's condition, so the new arrow becomes visible
                // through the call below.
                arrow.Opacity = 0;
                Children.Add(arrow);
            }

            ShowArrow();
        }

        private void RemoveArrow()
        {
            if (_arrow != null)
            {
                // The arrow is taken out at once. Its bindings are removed so the detached arrow
                // stops following this button, and _arrow is nulled so the next AddArrow builds a
                // fresh one.
                Children.Remove(_arrow);

                _arrow.RemoveBinding(TutorialArrow.ArrowTranslateXProperty);
                _arrow.RemoveBinding(TutorialArrow.ArrowTranslateYProperty);
                _arrow.RemoveBinding(TutorialArrow.ArrowTranslationRangeProperty);
                _arrow.RemoveBinding(TutorialArrow.ArrowRotateProperty);

                _arrow = null;
            }
        }

        private async void ActivateSpotlight()
        {
            // NavigationService handles the spotlight. This method is async void, so
            // OnSpotlightChanged returns before the spotlight work finishes.
            await ServiceContainer.Resolve<NavigationService>().ActivateSpotlight(this);
        }

        private async void DeactivateSpotlight()
        {
            await ServiceContainer.Resolve<NavigationService>().DeactivateSpotlight(this);
        }

        // Gesture frames
        void IButtonController.Down()
        {
            _wasDown = true;

            // The animation is not awaited: the press shrinks the button to 90% over 100 ms while
            // TouchDown fires immediately.
            this.ScaleTo(0.9, 100, Easing.CubicInOut);

            // Fire TouchDown event
            if (TouchDown != null)
                TouchDown(this, EventArgs.Empty);
        }

        async void IButtonController.Up()
        {
            if (_wasDown)
            {
                _wasDown = false;

                // Exceptions from the release animation are swallowed so that TouchUp still fires.
                try
                {
                    await this.ScaleTo(1, 100, Easing.CubicInOut);
                }
                catch { }
            }

            // Fire TouchUp event
            if (TouchUp != null)
                TouchUp(this, EventArgs.Empty);
        }

        void IButtonController.Clicked()
        {
            // OnButtonClicked is async void and returns at its first await. TouchUp below
            // therefore fires right after the release animation starts, before the sound, element
            // actions, command and Clicked.
            OnButtonClicked();

                // Fire TouchUp event
                if (TouchUp != null)
                    TouchUp(this, EventArgs.Empty);
        }

        protected virtual async void OnButtonClicked(bool sound = true)
        {
            // Clearing _wasDown here keeps a later Up from animating the release a second time.
            _wasDown = false;

            await this.ScaleTo(1, 100, Easing.CubicInOut);

            if (sound) this.RunPlaySound();

            var navigation = ServiceContainer.Resolve<NavigationService>();
            if (_element != null)
            {
                // Update click counter
                var click = _element.Elements.FirstOrDefault(e => e.Id == "Click");
                // The counter is read with ToInt and raised by one, so a value of 4 becomes 5.
                if (click != null)
                    click.Value = click.Value.ToInt() + 1;
                
                // Run click action
                var action = _element.Actions.FirstOrDefault(a => a.Id == "Clicked");
                // The element's Clicked action is awaited, so CheckTutorial, the command and the
                // Clicked event all wait for it to finish.
                if (action != null && action.IsEnabled)
                {
                    await action.Execute();
                }

                // Tutorial progress is checked only for buttons that have an element.
                navigation.CheckTutorial();
            }

            var cmd = Command;
            // A game command made in code without its target (ProvideValue(null)) runs for this
            // button, as a markup one does.
            if (cmd is AsyncCommand game)
                cmd = game.GetCommand(this);
            object param = CommandParameter;
            // CanExecute is checked with the same parameter that is passed to Execute. Execute is
            // not awaited, so Clicked can fire while an asynchronous command is still running.
            if (cmd != null && cmd.CanExecute(param))
            {
                cmd.Execute(param);
            }

            // Fire clicked event
            if (Clicked != null)
                Clicked(this, EventArgs.Empty);
        }

        protected void RunPlaySound()
        {
            RunPlaySound(PlaySound, PlayTheme);
        }

        /// <summary>
        /// The sound and the theme are handled independently, and a value of None skips that one.
        /// With the defaults (LittleButton sound, no theme), only the sound plays.
        /// </summary>
        protected void RunPlaySound(SoundFile soundFile, SoundFile theme = SoundFile.None)
        {
            if (soundFile != SoundFile.None)
            {
                _soundManager.PlaySound(soundFile);
            }

            if (theme != SoundFile.None)
            {
                _soundManager.PlayTheme(theme);
            }
        }

        /// <summary>
        /// An element value of 1 shows the arrow; any other value hides it.
        /// </summary>
        private class HasTutorialArrowConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value.ToInt() == 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// An element value of 1 turns the spotlight on; any other value turns it off.
        /// </summary>
        private class HasSpotlightConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value.ToInt() == 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The inverse of the other two converters: a Disabled value of 1 gives IsEnabled false,
        /// and any other value leaves the button enabled.
        /// </summary>
        private class ElementEnabledConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value.ToInt() != 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }
    }
}
