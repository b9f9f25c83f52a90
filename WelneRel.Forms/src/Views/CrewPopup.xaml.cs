/*
 * Xamarin.Forms content view whose constructor loads its layout from the paired XAML markup.
 */
using WelneRel.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class CrewPopup : ContentView
	{
        public CrewPopup()
        {
            InitializeComponent();
        }
	}
}
