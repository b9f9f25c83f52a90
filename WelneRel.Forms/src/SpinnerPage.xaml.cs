/*
 * Shows a page with a visible spinner, and repaints its background in a random color on each
 * button click.
 */
using System;
using Xamarin.Forms;

namespace WelneRel.Forms
{
    using Xaml;

    public partial class SpinnerPage : ContentPage
    {
        public SpinnerPage()
        {
            InitializeComponent();
            _circleSpinnerView.IsVisible = true;
        }

        void ChangeBackgroundButton_Clicked(object sender, EventArgs e)
        {
            var rnd = new Random();

            // Next(255) yields 0 to 254, so no channel reaches full 255.
            var color = Color.FromRgb(rnd.Next(255), rnd.Next(255), rnd.Next(255));

            BackgroundColor = color;
        }
    }
}
