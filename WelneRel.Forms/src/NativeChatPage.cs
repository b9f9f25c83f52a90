/*
 * Xamarin.Forms content page whose constructor only initializes its components.
 */
using Xamarin.Forms;


namespace WelneRel.Forms
{
    public partial class NativeChatPage : ContentPage
    {
        public NativeChatPage()
        {
            InitializeComponent();

        }
    }
}
