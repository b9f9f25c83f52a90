/*
 * A Grid-based control exposes Level and Avatar as bindable strings that its XAML children bind
 * to, by making the control itself their binding context. When its own binding context changes, it
 * can switch the level text and border to dark colors if DarkLayout is set.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class AvatarIconView : Grid
    {
        /// <summary>
        /// Defaults to an empty string and flows one way, from source to control.
        /// </summary>
        public static readonly BindableProperty LevelProperty =
            BindableProperty.Create(propertyName: "Level",
                                    returnType: typeof(string),
                                    declaringType: typeof(AvatarIconView),
                                    defaultValue: string.Empty,
                                    defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty AvatarProperty =
            BindableProperty.Create(propertyName: "Avatar",
                                    returnType: typeof(string),
                                    declaringType: typeof(AvatarIconView),
                                    defaultValue: string.Empty,
                                    defaultBindingMode: BindingMode.OneWay);

        public string Level
        {
            set { SetValue(LevelProperty, value); }
            get { return (string)GetValue(LevelProperty); }
        }

        public string Avatar
        {
            set { SetValue(AvatarProperty, value); }
            get { return (string)GetValue(AvatarProperty); }
        }

        /// <summary>
        /// Plain property, not bindable, so it is only read in OnBindingContextChanged; changing it
        /// afterwards does not recolor anything.
        /// </summary>
        public bool DarkLayout { set; get; }

        public AvatarIconView()
        {
            InitializeComponent();

            // Pointing each child at the control makes their bindings resolve against Level and
            // Avatar rather than the context inherited from the page.
            foreach (View view in Children)
            {
                view.BindingContext = this;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only applies dark colors; a false value leaves whatever colors are already set.
            if (DarkLayout)
            {
                _levelText.TextColor = Color.White;
                _levelBorder.BorderColor = Color.White;
                // Needs the application resources to hold a Color under the key DarkPurple.
                _levelBorder.BackgroundColor = (Color)Application.Current.Resources["DarkPurple"];
            }
        }
    }
}
