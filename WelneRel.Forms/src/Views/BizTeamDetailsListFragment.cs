using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
}
