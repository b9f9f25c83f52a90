/*
 * Button-derived view backed by XAML; its constructor only calls InitializeComponent to build the
 * markup.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class GearItemButtonView : WelneRel.Forms.Xaml.Button
    {
        public GearItemButtonView()
        {
            InitializeComponent();
        }
    }
}
