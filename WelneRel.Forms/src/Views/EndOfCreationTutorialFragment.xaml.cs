/*
 * Grid view in which clicking the box opens it, and a callback then animates the image into view
 * and hides the box.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class EndOfCreationTutorialFragment : Grid
    {
        public EndOfCreationTutorialFragment()
        {
            InitializeComponent();
        }

        void OnBoxClicked(object sender, EventArgs e)
        {
            // ShowItem is handed to Open as its callback rather than called here.
            _shoeBox.Open(ShowItem);
        }

        void ShowItem()
        {
            Animations.SetAnimation(_image, AnimationType.Appear);
            _shoeBox.IsVisible = false;
        }
    }
}
