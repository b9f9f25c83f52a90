/*
 * Shows a watch panel that switches between a progress display and a gift box, driven by three
 * gift status values bound from the shared game view model. When any status becomes "Ready" and no
 * box is showing, IsShowingBox turns true, the box fades in, the progress bar fades out, and the
 * box's BindingContext is set to that gift. Tapping the box runs the gift's "This.Open" action; on
 * success the box opens, the gift's name and quantity appear, and the view resets and moves to the
 * next ready gift, or back to progress if none is left. IsShowingBox and _boxOpen.BindingContext
 * are the state that the change handlers, the click path and SetNextGift all read and write.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class WatchView : Grid
    {
        /// <summary>
        /// Resolved when the field is initialised, before the constructor body runs, so the
        /// bindings set up in the constructor can already use its Resolver.
        /// </summary>
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        /// <summary>
        /// A BindableProperty runs its propertyChanged callback only when the value actually
        /// changes, so a status that stays "Ready" does not fire the handler again.
        /// </summary>
        public static readonly BindableProperty Box1StatusProperty = BindableProperty.Create("Box1Status", typeof(string), typeof(WatchView),
               propertyChanged: OnBox1Changed, defaultValue: string.Empty,defaultBindingMode:BindingMode.OneWay);
        public static readonly BindableProperty Box2StatusProperty = BindableProperty.Create("Box2Status", typeof(string), typeof(WatchView),
               propertyChanged: OnBox2Changed, defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty Box3StatusProperty = BindableProperty.Create("Box3Status", typeof(string), typeof(WatchView),
               propertyChanged: OnBox3Changed, defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty IsShowingBoxProperty = BindableProperty.Create("IsShowingBox", typeof(bool), typeof(WatchView),
               propertyChanged: OnIsShowingBoxChanged, defaultValue: false, defaultBindingMode: BindingMode.OneWay);

        public bool IsShowingBox
        {
            get { return (bool)GetValue(IsShowingBoxProperty); }
            set { SetValue(IsShowingBoxProperty, value); }
        }

        public string Box1Status
        {
            get { return (string)GetValue(Box1StatusProperty); }
            set { SetValue(Box1StatusProperty, value); }
        }

        public string Box2Status
        {
            get { return (string)GetValue(Box2StatusProperty); }
            set { SetValue(Box2StatusProperty, value); }
        }

        public string Box3Status
        {
            get { return (string)GetValue(Box3StatusProperty); }
            set { SetValue(Box3StatusProperty, value); }
        }

        /// <summary>
        /// On true, the box is made visible at opacity 0 first so that its fade-in starts from
        /// transparent. The progress controls fade out and are hidden only when their fade ends. On
        /// false, the same steps run the other way round.
        /// </summary>
        private static void OnIsShowingBoxChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as WatchView;
            if ((bool)newValue)
            {
                view._boxOpen.Opacity = 0;
                view._boxOpen.IsVisible = true;
                view.ShowBox();
                view.HideProgress();
            }
            else
            {
                view._progressBar.Opacity = view._progressStepsLayout.Opacity = 0;
                view._progressBar.IsVisible = view._progressStepsLayout.IsVisible = true;
                view.ShowProgress();
                view.HideBox();
            }
        }

        /// <summary>
        /// Duration in milliseconds for all four fade animations below.
        /// </summary>
        private const uint AnimationLength = 1000;

        private void ShowBox()
        {
            Animations.SetAnimation(_boxOpen, null);
            // The fade starts from the box's current opacity rather than from 0, so a partly faded
            // box carries on from where it is. The shake animation is attached only after the fade
            // has finished.
            this.Animate("show_box", (v,o) => _boxOpen.Opacity = o, _boxOpen.Opacity, 1, length: AnimationLength, easing: Easing.CubicInOut, finished: (a,b,c) =>
            {
                Animations.SetAnimation(_boxOpen, AnimationType.Shake);
            });
        }

        private void HideProgress()
        {
            // The single animation value is written to both the bar and the steps layout, so they
            // fade together. The start value is taken from the bar alone.
            this.Animate("hide_progress", (v, o) => _progressBar.Opacity = _progressStepsLayout.Opacity = o, _progressBar.Opacity, 0, length: AnimationLength, easing: Easing.CubicInOut, finished: (a,b,c) =>
            {
                _progressBar.IsVisible = _progressStepsLayout.IsVisible =  false;
            });
        }

        private void HideBox()
        {
            this.Animate("hide_box", (v, o) => _boxOpen.Opacity = o, _boxOpen.Opacity, 0, length: AnimationLength, easing: Easing.CubicInOut, finished: (a, b, c) =>
            {
                _boxOpen.IsVisible = false;
            });
        }

        private void ShowProgress()
        {
            this.Animate("show_progress", (v, o) => _progressBar.Opacity = _progressStepsLayout.Opacity = o, _progressBar.Opacity, 1, length: AnimationLength, easing: Easing.CubicInOut);
        }

        /// <summary>
        /// Only a change to "Ready" matters. If a box is already showing, the handler returns and
        /// leaves the current gift in place; SetNextGift picks this gift up once the current one
        /// has been opened.
        /// </summary>
        private static void OnBox1Changed(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as WatchView;
            if((string)newValue == "Ready")
            {
                if(view.IsShowingBox)
                {
                    return;
                }
                view.IsShowingBox = true;
                var gift = view._gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift1");
                view._boxOpen.BindingContext = gift;
            }
        }

        private static void OnBox2Changed(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as WatchView;
            if ((string)newValue == "Ready")
            {
                if (view.IsShowingBox)
                {
                    return;
                }
                view.IsShowingBox = true;
                var gift = view._gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift2");
                view._boxOpen.BindingContext = gift;
            }
        }

        private static void OnBox3Changed(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as WatchView;
            if ((string)newValue == "Ready")
            {
                if (view.IsShowingBox)
                {
                    return;
                }
                view.IsShowingBox = true;
                var gift = view._gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift3");
                view._boxOpen.BindingContext = gift;
            }
        }

        /// <summary>
        /// Each status element's "Value" feeds one BoxNStatus property. When a binding is applied
        /// and its value differs from the default empty string, the change handler runs at once, so
        /// a gift that is already "Ready" shows the box as soon as the view is built.
        /// </summary>
        public WatchView()
        {
            InitializeComponent();

            var status = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift1.Status");
            SetBinding(Box1StatusProperty, new Binding("Value", source: status));

            status = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift2.Status");
            SetBinding(Box2StatusProperty, new Binding("Value", source: status));

            status = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift3.Status");
            SetBinding(Box3StatusProperty, new Binding("Value", source: status));
        }

        /// <summary>
        /// The button is disabled before the await to block repeated taps while the action runs. It
        /// is enabled again if the action cannot execute or returns a non-null Reason. If no
        /// "This.Open" action is found under the gift, nothing happens.
        /// </summary>
        async void OnBoxClicked(object sender, EventArgs e)
        {
            var gift = _boxOpen.BindingContext as ElementViewModel;
            var action = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Open", parent: gift);
            if (action != null)
            {
                _boxButton.IsEnabled = false;
                _boxButton.Opacity = 1;
                // If the action cannot execute, the button is enabled again.
                if (!action.CanExecute)
                {
                    _boxButton.IsEnabled = true;
                    return;
                }
                Reason reason = await action.Execute();
                if (reason == null)
                {
                    // The labels are bound to the gift only after a successful open, so they show
                    // the gift that was just opened.
                    _qtyLabel.BindingContext = _nameLabel.BindingContext = gift;
                 OpenBox();
                }
                else
                {
                    _boxButton.IsEnabled = true;
                }
            }
        }
   
        private void OpenBox() 
        {
            Animations.SetAnimation(_boxOpen, null);
            // ShowItem is passed as the callback and runs only after Open calls it.
            _boxOpen.Open(() => ShowItem());
        }

        async void ShowItem()
        {
            // Raises the box by 50.Scale() units over 600 ms before the labels appear.
            await _boxOpen.TranslateTo(0, -50.Scale(), 600, Easing.CubicOut);
            _nameLabel.TranslationX = 50.Scale();
            _qtyLabel.Scale = 3;
            Animations.SetAnimation(_nameLabel,AnimationType.Appear);
            Animations.SetAnimation(_qtyLabel,AnimationType.Appear);
            // The outer animation runs for 5000 ms at a 16 ms rate. Its child covers only the
            // 0.9–1.0 part of that time, so the grid stays fully opaque for about 4500 ms and then
            // fades from 1 to 0 over the last roughly 500 ms.
            new Animation {
                { 0.9, 1.0, new Animation((d) => {
                   _gridGift.Opacity = d;
                }, 1, 0) 
            }}.Commit(_gridGift, "disappearing_animation", 16, 5000, null, (v, c) =>
            {
                // When the 5000 ms run ends, everything is reset for the next box: the box returns
                // to Y 0 with a pulse, the labels are hidden and their animations cleared, the
                // grid is opaque again and the button is enabled. Only then is the next gift
                // chosen.
                _boxOpen.TakeGift();
                _boxOpen.TranslationY = 0;
                Animations.SetAnimation(_boxOpen, AnimationType.Pulse);
                _nameLabel.Opacity = _qtyLabel.Opacity = 0;
                Animations.SetAnimation(_nameLabel, null);
                Animations.SetAnimation(_qtyLabel, null);
                _gridGift.Opacity = 1;
                _boxButton.IsEnabled = true;
                SetNextGift();
            });
        }
        
        /// <summary>
        /// Checks the gifts in order 1, 2, 3 and skips the one just opened by its Id, since that
        /// gift's status may still read "Ready". The first match becomes the box's BindingContext.
        /// If none is ready, setting IsShowingBox to false fades the box out and brings the
        /// progress display back.
        /// </summary>
        private void SetNextGift() 
        {
          var gift = _boxOpen.BindingContext as ElementViewModel;
            if (Box1Status == "Ready" && gift.Id != "Gift1")
            {
                    SetShowingBox();
                gift = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift1");
                _boxOpen.BindingContext = gift;
                return;
                }
            if (Box2Status == "Ready" && gift.Id != "Gift2")
            {
                     SetShowingBox();
                gift = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift2");
                _boxOpen.BindingContext = gift;

                    return;
                }
            if (Box3Status == "Ready" && gift.Id != "Gift3")
            {
                SetShowingBox();
                gift = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Interfaces.Watch.Gifts.Gift3");
                _boxOpen.BindingContext = gift;

                  return;
                }
                IsShowingBox = false;
        }

        /// <summary>
        /// If IsShowingBox is already true, setting it again would not fire the change handler, so
        /// ShowBox is called directly whenever the box is not fully opaque. In every other case the
        /// property setter runs the normal show path through OnIsShowingBoxChanged.
        /// </summary>
        private void SetShowingBox() 
        {
            if (IsShowingBox && _boxOpen.Opacity < 1)
            {
                ShowBox();
            }
            else
            {
                IsShowingBox = true;
            }
        }
    }
}
