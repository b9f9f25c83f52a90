/*
 * Runs a one-shot dismissal animation when the view is tapped: the whole view fades out while its
 * circle grows, then the owner's callback runs and the view removes itself from a parent Grid.
 * Value is exposed as a bindable property for the label to read.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BonusView : Grid
	{
        public static BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(BonusView), default(object), BindingMode.OneWay);
        public static BindableProperty OnDisappearingActionProperty = BindableProperty.Create(nameof(OnDisappearingAction), typeof(Action), typeof(BonusView), default(Action), BindingMode.OneWay);

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Action OnDisappearingAction
        {
            get { return (Action)GetValue(OnDisappearingActionProperty); }
            set { SetValue(OnDisappearingActionProperty, value); }
        }

        public BonusView()
		{
			InitializeComponent();

			// The label binds to the view itself rather than an inherited context, so its bindings
			// can reach Value.
			_label.BindingContext = this;
		}

        void OnTapped(object sender, EventArgs e)
        {
            // Ignores taps while the circle is partly transparent or the dismissal is already
            // running, so it cannot start twice.
            if (_circle.Opacity < 1 || this.AnimationIsRunning("disappearing_animation"))
                return;

            var animation = new Animation();
            // Both child animations span the full 0–1 timeline, so over 500 ms the opacity falls
            // 1→0 while the circle scales 1→3.
            animation.Add(0, 1, new Animation(v => Opacity = v, 1, 0));
            animation.Add(0, 1, new Animation(v => _circle.Scale = v, 1, 3));

            animation.Commit(this, "disappearing_animation", length: 500, easing: Easing.CubicIn, finished: (a, b) =>
            {
                // The callback runs before removal and still fires when the parent is not a Grid.
                OnDisappearingAction?.Invoke();

                if (Parent is Grid grid)
                    grid.Children.Remove(this);
            });
        }
    }
}
