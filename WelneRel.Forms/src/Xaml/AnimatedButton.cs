using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using System.Collections.Generic;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Class that can animates this button
	/// </summary>
	public class AnimatedButton : Button
	{
		private const string AnimationKeyHint = "Animation_Hint";

		/// <summary>
		/// Gets or sets the particle view.
		/// </summary>
		/// <value>The particle view.</value>
		public ParticleView ParticleView
		{
			get { return (ParticleView)GetValue(ParticleViewProperty); }
			set { SetValue(ParticleViewProperty, value); }
		}

		/// <summary>
		/// Gets or sets the list view and may be required for particles animation
		/// </summary>
		/// <value>The list view.</value>
		public ListView ListView
		{
			get { return (ListView)GetValue(ListViewProperty); }
			set { SetValue(ListViewProperty, value); }
		}

		/// <summary>
		/// Gets or sets the view to animate.
		/// </summary>
		/// <value>The view to animate.</value>
		public View ViewToAnimate
		{
			get { return (View)GetValue(ViewToAnimateProperty); }
			set { SetValue(ViewToAnimateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the type of the current view animation.
		/// </summary>
		/// <value>The type of the view animation.</value>
		public ButtonAnimationType ViewAnimation
		{
			get { return (ButtonAnimationType)GetValue(ViewAnimationProperty); }
			set { SetValue(ViewAnimationProperty, value); }
		}

		/// <summary>
		/// Gets or sets the view to fade.
		/// </summary>
		/// <value>The view to fade.</value>
		public View ViewToFade
		{
			get { return (View)GetValue(ViewToFadeProperty); }
			set { SetValue(ViewToFadeProperty, value); }
		}
		/// <summary>
		/// Gets or sets the view which we will hide (Opacity property).
		/// </summary>
		/// <value>The view to hide.</value>
		public View ViewToHide
		{
			get { return (View)GetValue(ViewToHideProperty); }
			set { SetValue(ViewToHideProperty, value); }
		}

		/// <summary>
		/// Gets or sets the hint view which we will show if it's visible
		/// </summary>
		/// <value>The hint.</value>
		public View Hint
		{
			get { return (View)GetValue(HintProperty); }
			set { SetValue(HintProperty, value); }
		}

		/// <summary>
		/// Gets or sets the value indicating does particles animation must be started faster.
		/// </summary>
		/// <value><c>true</c> if particle collect animation must be faster; otherwise, <c>false</c>.</value>
		public bool FastCollect
		{
			get { return (bool)GetValue(FastCollectProperty); }
			set { SetValue(FastCollectProperty, value); }
		}

		/// <summary>
		/// Once the button leaves the visual tree, the animations it started are aborted so they
		/// stop driving a detached view.
		/// </summary>
		protected override void OnParentSet()
		{
			base.OnParentSet();

			if (Parent == null) {
				Animations.AbortAnimations(this);
			}
		}

		/// <summary>
		/// RunPlaySound must be called before. We need to abort sound run
		/// </summary>
		protected override async void OnButtonClicked(bool sound = true)
		{
			// The sound plays here, before any await, so it starts at the moment of the tap.
			if (sound) {
				RunPlaySound();
			}

			// Passing false stops the base click handling from playing the sound a second time.
			base.OnButtonClicked(false);

			// Only Delete sets this. The deleted view's opacity and offset are restored one second
			// after the whole sequence ends.
			bool resetProperties = false;
			// With no ViewToAnimate, or with the default None, no view animation runs, but the
			// hint and particles still do.
			if (ViewToAnimate != null) {
				switch (ViewAnimation) {
					case ButtonAnimationType.Select:
						await RunSelectAnimation();
						break;
					case ButtonAnimationType.Delete:
						resetProperties = true;
						await RunDeleteAnimation();
						break;
					case ButtonAnimationType.Focus:
						await RunFocusAnimation();
						break;
				}
			}
          
			if (Hint != null) {
				// Not awaited, so the hint runs alongside the particles.
				RunHintAnimation();
			}

			// The particle step fades the button out, and ScaleUp brings it back afterwards, so
			// the order must stay as it is.
			bool particles = ParticleView != null;
			if (particles) {
				await RunParticlesAnimation();
			}

			if (particles) {
				await ScaleUp();
			}

			if (resetProperties) {
				// The timer fires only once because the callback returns false.
				Device.StartTimer(TimeSpan.FromMilliseconds(1000), () => {
					ResetViewsProperties();

					return false;
				});
			}
		}

		/// <summary>
		/// Restores the button from the particle fade: opacity goes from 0 to 1 and scale from 0.5
		/// to 1.
		/// </summary>
		private Task ScaleUp()
		{
			var tcs = new TaskCompletionSource<object>();
			// By default both parts fill only the last tenth of 3000 ms, so they start at 2700 ms
			// and last 300 ms. FastCollect runs them over the whole 300 ms.
			var scale = 0.9;
			var duration = 3000u;
			if (FastCollect) {
				scale = 0;
				duration = 300;
			}

			Opacity = 0;
			var anim = new Xamarin.Forms.Animation {
				{
					scale, 1, new Animation((v, o) => Opacity = o, 0, 1)
				},
				{
					scale, 1, new Animation((v, s) => Scale = s, 0.5, 1.0)
				}
			};

			anim.Commit(this, "button_animation", length: duration, easing: null, finished: (a, b, c) => {
				// This is the only place the button is re-enabled after RunParticlesAnimation
				// disabled it.
				IsEnabled = true;
				tcs.SetResult(null);
			});

			return tcs.Task;
		}

		/// <summary>
		/// Runs the particles animation
		/// </summary>
		private Task RunParticlesAnimation()
		{
			// The button stays disabled until ScaleUp finishes, so repeated taps cannot restart
			// the particles.
			IsEnabled = false;

			var particles = ParticleView;
			var listView = ListView;
			if (listView != null) {
				var particleCurrentIndex = -1;
				var elementViewModel = BindingContext as ElementViewModel;
				// Only the first group is searched. A button in any other group gives -1, and the
				// particles are not moved.
				if (listView.IsGroupingEnabled) {
					var items = listView.ItemsSource as IList<Group<string, ElementViewModel>>;
					if (items != null && elementViewModel != null) {
						particleCurrentIndex = items[0].IndexOf(elementViewModel);
					}
				} else {
					var items = listView.ItemsSource as IList<ElementViewModel>;
					if (items != null && elementViewModel != null) {
						particleCurrentIndex = items.IndexOf(elementViewModel);
					}
				}

				// At -1 (not found, a binding context that is not an ElementViewModel, or another
				// ItemsSource type), the particles keep their position.
				if (particleCurrentIndex > -1) {
					// Every row is assumed to be as tall as this button's top container. For
					// example, rows of 60, index 3, a header of 40 and a scroll of 100 give
					// 60*3+40-100 = 120.
					var container = Animations.GetSuperParent<View>(this);
					// what is a problem with listview height support. We make it through renderer
					var renderer = Renderers.GetRenderer(listView) as IListViewRenderer;
					var header = listView.Header as View;
					var headerHeight = header != null ? header.Height : 0;
					var offsetY = renderer != null ? renderer.ContentOffset : 0;
					// Compute the position of this button and move the particles to it
					particles.TranslationY = container.Height * particleCurrentIndex + headerHeight - offsetY;
				}
			}

			var anim = new Xamarin.Forms.Animation {
				{
					0, 1, new Animation((v, o) => Opacity = o, 1, 0)
				},
				{
					0, 1, new Animation((v, s) => Scale = s, 1, 2.0)
				}
			};
			// The 300 ms fade and grow to double size are not awaited. The returned task belongs
			// to the particle view.
			anim.Commit(this, "button_animation", 16, 300);

			return particles.GetAnimation();
		}

		/// <summary>
		/// Runs the select animation.
		/// </summary>
		private Task RunSelectAnimation()
		{
			var tcs = new TaskCompletionSource<object>();
			var viewToSelect = ViewToAnimate;
			var viewToFade = ViewToFade;
			// Over 1000 ms the view grows during the first 500 ms and fades between 400 and 500
			// ms.
			var anim = new Xamarin.Forms.Animation {
				{ 0, 0.5, new Animation((v, s) => viewToSelect.Scale = s, 1, 2.0, Xamarin.Forms.Easing.CubicIn) }, 
				{ 0.4, 0.5, new Animation((v, o) => viewToSelect.Opacity = o, 1, 0) }
			};
			if (viewToFade != null) {
				var parentLayout = viewToFade.Parent as View;
				var viewToHide = ViewToHide;
				// Without a View parent, the slide distance falls back to 500.Scale().
				var viewToFadeHeight = parentLayout != null ? parentLayout.Height : 500.Scale();
				if (viewToHide != null) {
					// The hidden view fades during the first 300 ms, while the faded view shrinks,
					// fades and slides down in the second half.
					anim.Add(0, 0.3, new Animation((v, o) => viewToHide.Opacity = o, 1, 0));
				}
				anim.Add(0.5, 1.0, new Animation((v, s) => viewToFade.Scale = s, 1.0, 0.7));
				anim.Add(0.5, 1.0, new Animation((v, o) => viewToFade.Opacity = o, 1, 0));
				anim.Add(0.5, 1.0, new Animation((v, y) => viewToFade.TranslationY = y, 0, viewToFadeHeight, Xamarin.Forms.Easing.CubicIn));
			}
			anim.Commit(viewToSelect, "select_animation", 16, 1000, finished: (a, b, c) => {
				tcs.SetResult(null);
			});

			return tcs.Task;
		}

		/// <summary>
		/// Runs the delete animation.
		/// </summary>
		private Task RunDeleteAnimation()
		{
			var tcs = new TaskCompletionSource<object>();
			var viewToDelete = ViewToAnimate;
			// In 300 ms the view fades and slides 100.Scale() to the left. ResetViewsProperties
			// undoes both.
			var anim = new Xamarin.Forms.Animation {
				{ 0, 1, new Animation((v, o) => viewToDelete.Opacity = o, 1, 0, Xamarin.Forms.Easing.CubicOut) }, 
				{ 0, 1, new Animation((v, x) => viewToDelete.TranslationX = x, 0, -100.Scale(), Xamarin.Forms.Easing.CubicIn) }
			};
			anim.Commit(viewToDelete, "delete_animation", 16, 300, finished: (a, b, c) => {
				tcs.SetResult(null);
			});

			return tcs.Task;
		}

		/// <summary>
		/// Runs the focus animation.
		/// </summary>
		private Task RunFocusAnimation()
		{
			var tcs = new TaskCompletionSource<object>();
			var anim = new Xamarin.Forms.Animation();
			// If the parent is not a Layout<View>, the animation is empty, but it is still
			// committed and completes after 250 ms.
			var parent = Parent as Layout<View>;
			if (parent != null) {
				foreach (var item in parent.Children) {
					// This button grows to 1.1 while its siblings shrink to 0.8 and dim to 0.4.
					// Nothing here restores them.
					if (item.Equals(this)) {
						anim.Add(0, 1, new Animation((v, s) => item.Scale = s, 1, 1.1));
					} else {
						// Scale and opacity are added as separate animations
						anim.Add(0, 1, new Animation((v, s) => item.Scale = s, 1, 0.8));
						anim.Add(0, 1, new Animation((v, o) => item.Opacity = o, 1, 0.4));
					}
				}
			}

			anim.Commit(this, "focus_animation", 16, 250, finished: (a, b, c) => {
				tcs.SetResult(null);
			});

			return tcs.Task;
		}

		/// <summary>
		/// We want to set a little hint under the button when it is pressed
		/// so hint will appear with animation
		/// </summary>
		private void RunHintAnimation()
		{
			var element = Hint;
			// A tap while the hint is running is ignored, so the hint does not restart.
			if (element.AnimationIsRunning(AnimationKeyHint)) {
				return;
			}

			// The hint's current offset is its resting place. It rises from 0 to it, is shown by
			// 30%, holds until 70%, then returns to 0.
			var initTrY = element.TranslationY;
			var duration = Animations.GetLength(element);
			var anim = new Xamarin.Forms.Animation();
			// first animate showing
			anim.Add(0, 0.2, new Animation((v, o) => element.Opacity = o, 0, 1));
			anim.Add(0, 0.3, new Animation((v, s) => element.Scale = s, 0.5, 1));
			anim.Add(0, 0.3, new Animation((v, y) => element.TranslationY = y, 0, initTrY, Xamarin.Forms.Easing.CubicOut));
			anim.Add(0.8, 1, new Animation((v, o) => element.Opacity = o, 1, 0));
			anim.Add(0.7, 1, new Animation((v, s) => element.Scale = s, 1, 0.5));
			anim.Add(0.7, 1, new Animation((v, y) => element.TranslationY = y, initTrY, 0, Xamarin.Forms.Easing.CubicIn));
			anim.Commit(element, AnimationKeyHint, length: (uint)duration, finished: (a, b, c) => {
				// Puts the resting offset back, because the hide phase leaves it at 0.
				element.TranslationY = initTrY;
			});
		}

		private void ResetViewsProperties()
		{
			var view = ViewToAnimate;
			if (view == null) {
				return;
			}

			// Only Delete changes are undone. Select and focus leave their views as they ended.
			switch (ViewAnimation) {
				case ButtonAnimationType.Delete:
					view.Opacity = 1;
					view.TranslationX = 0;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The button particle view property.
		/// </summary>
		public static readonly BindableProperty ParticleViewProperty = 
			BindableProperty.Create(
				"ParticleView",
				typeof(ParticleView), 
				typeof(AnimatedButton)
			);

		/// <summary>
		/// The button list view property.
		/// </summary>
		public static readonly BindableProperty ListViewProperty = 
			BindableProperty.Create(
				"ListView",
				typeof(ListView), 
				typeof(AnimatedButton)
			);

		/// <summary>
		/// The button view to animate property.
		/// </summary>
		public static readonly BindableProperty ViewToAnimateProperty = 
			BindableProperty.Create(
				"ViewToAnimate",
				typeof(View), 
				typeof(AnimatedButton)
			);

		/// <summary>
		/// The button view animation property.
		/// </summary>
		public static readonly BindableProperty ViewAnimationProperty = 
			BindableProperty.Create(
				"ViewAnimation",
				typeof(ButtonAnimationType), 
				typeof(AnimatedButton), 
				ButtonAnimationType.None
			);

		/// <summary>
		/// The button view to fade property.
		/// </summary>
		public static readonly BindableProperty ViewToFadeProperty = 
			BindableProperty.Create("ViewToFade", 
				typeof(View),
				typeof(AnimatedButton), 
				null);

		/// <summary>
		/// The button view to hide property.
		/// </summary>
		public static readonly BindableProperty ViewToHideProperty = 
			BindableProperty.Create(
				"ViewToHide", 
				typeof(View),
				typeof(AnimatedButton), 
				null);



		/// <summary>
		/// The button hint property.
		/// </summary>
		public static readonly BindableProperty HintProperty = 
			BindableProperty.Create(
				"Hint", 
				typeof(View),
				typeof(AnimatedButton)
			);

		/// <summary>
		/// The button fast collect animation property.
		/// </summary>
		public static readonly BindableProperty FastCollectProperty = 
			BindableProperty.Create(
				"FastCollect", 
				typeof(bool),
				typeof(AnimatedButton),
				default(bool)
			);
	}
}
