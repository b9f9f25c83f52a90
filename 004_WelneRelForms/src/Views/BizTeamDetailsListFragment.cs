using Xamarin.Forms;
using WelneRel.Core.Data;

namespace WelneRel.Forms.Views
{
}
