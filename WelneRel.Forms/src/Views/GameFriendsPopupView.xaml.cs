/*
 * Border subclass whose content is built from its paired XAML markup.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelneRel.Forms.Views
{
    public partial class GameFriendsPopupView : Border
	{
		public GameFriendsPopupView()
		{
            InitializeComponent();
		}
	}
}
