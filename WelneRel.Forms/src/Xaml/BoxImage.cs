/*
 * Shows an icon that flies into a button when its bound identifier is cleared. Setting a non-null
 * BoxId loads the icon through the game's language lookup. Changing BoxId from a value to null
 * starts the animation. The animation runs only while the places screen is current and no earlier
 * run is still active. The image stays hidden except during the 2000 ms run.
 */
using System;
using System.Linq;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Forms.Views;

namespace WelneRel.Forms.Xaml
{
    public class BoxImage : Image
    {
        #region Bindable

        public static readonly BindableProperty ParrentButtonProperty = BindableProperty.Create(nameof(ParrentButton), typeof (Button), typeof (BoxImage), null, BindingMode.OneWay);

        public Button ParrentButton
        {
            get { return (Button)GetValue(ParrentButtonProperty); }
            set { SetValue(ParrentButtonProperty, value); }
        }

        public static readonly BindableProperty BoxIdProperty = BindableProperty.Create(nameof(BoxId), typeof (object), typeof (BoxImage), null, BindingMode.OneWay,
            propertyChanged: BoxIdPropertyChanged);

        private const int	AnimationLength	= 2000;
        private const string BoxImageAnimationKey = "boxImage_animation";

   
        private double _agendaHeight = ResolutionExtensions.Scale(70);
        private double _agendaTopMargin = ResolutionExtensions.Scale(70);
        private double _bottomPanelHeight = ResolutionExtensions.Scale(100);
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        protected readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        

        public object BoxId
        {
            get { return GetValue(BoxIdProperty); }
            set { SetValue(BoxIdProperty, value); }
        }

        /// <summary>
        /// A null-to-null change does nothing, and a new value only swaps the icon without
        /// animating.
        /// </summary>
        static void BoxIdPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var boxImage = bindable as BoxImage;
          if (newValue != null)
            {
                boxImage.SetSource();
            }
            else if (newValue == null && oldValue != null)
            {
                boxImage.AnimateNewItem();
            }
        }

        /// <summary>
        /// Hidden from the start, so only the animation ever shows it.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            IsVisible = false;
        }

        private void SetSource()
        {
            Source = (ImageSource) _gameViewModel.Language.Lookup((string)BoxId, "Icon",default(ElementViewModel));
        }



        #endregion


        private void AnimateNewItem()
        {
            if (!CheckCanRunAnimation())
            {
                return;
            }
            
            Opacity = 0;
            IsVisible = true;
            
            // In the first 60% the image fades in (within 20%), grows from half size, drops from
            // far above to one own height above its layout spot, and slides in from the left on a
            // sine curve. In 60–80% it fades out, shrinks back to half size and settles to zero
            // offset.
            var animation = new Animation() {
                {
                    0, 0.2, new Animation((view, v) => Opacity = v, 0, 1)
                }, {
                    0, 0.6, new Animation((view, v) => Scale = v, 0.5, 1)
                },  {
                    0, 0.6, new Animation((view, v) => TranslationY = v, -GetBoxTranslationY(), -Height)
                },  {
                    0, 0.6, new Animation((view, v) => TranslationX = Math.Sin(v) * -GetBoxTranslationX(), Math.PI /2, 0)
                },  {
                    0.6, 0.8, new Animation((view, v) => Opacity = v, 1, 0)
                }, {
                    0.6, 0.8, new Animation((view, v) => Scale  = v, 1, 0.5)
                }, {
                    0.6, 0.8, new Animation((view, v) => TranslationY = v, -Height, 0)
                }
            };

            // The parent button pulses to 1.2 times its size and back as the image lands,
            // finishing at 100%.
            if (ParrentButton != null)
            {

                animation.Add(0.6, 0.8, new Animation((view, v) => ParrentButton.Scale = v, 1, 1.2));
                animation.Add(0.8, 1, new Animation((view, v) => ParrentButton.Scale = v, 1.2, 1));
            }

            // Frames are stepped every 16 ms, and when the run ends the image is hidden again.
            animation.Commit(this, 
                 BoxImageAnimationKey, 
				 16, 
				 (uint)AnimationLength, 
				 finished: (a, b, c) => 
            {
                    IsVisible = false;
            });
        }

        private bool CheckCanRunAnimation()
        {
            return 
                !this.AnimationIsRunning(BoxImageAnimationKey) &&
                _navigation.CurrentFragment is PlacesFragment;

        }

        /// <summary>
        /// Starting lift is the page height less the agenda strip, its top margin and the part of
        /// the bottom panel above the image. For example, with those fields at 70, 70 and 100, a
        /// 40-high image and an 800-high page, 800 - 70 - 70 - 60 = 600.
        /// </summary>
        private double GetBoxTranslationY()
        {
            return App.Current.MainPage.Height - _agendaHeight - _agendaTopMargin - (_bottomPanelHeight-Height); 
        }

        /// <summary>
        /// 0.7 of the width minus half is a fifth of the screen: 80 on a 400-wide page.
        /// </summary>
        private double GetBoxTranslationX()
        {
            double screenWidth = App.Current.MainPage.Width;
            return (screenWidth / 5 * 3.5) - screenWidth/2;
        }
    }
}
