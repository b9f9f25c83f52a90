using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Player is waiting to be matched with an opponent
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Grid" />
    public partial class InQueue : Grid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InQueue"/> class.
        /// </summary>
        public InQueue()
        {
            // The command IsTriggered runs (in XAML, Navigate.Command would name NavigateExtension's Command).
            Navigate.SetCommand(this, new NavigateExtension { Mode = NavigationMode.Fragment, Type = typeof(GameView), Operation = NavigationOperation.Replace }.GetCommand(this));
            // Loads the XAML layout: PlayersMatched 1 opens GameView, 2 shows the challenge card.
            InitializeComponent();
        }
    }
}
