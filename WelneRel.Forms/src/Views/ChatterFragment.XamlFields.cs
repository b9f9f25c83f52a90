/*
 * Declares private fields for the named Xamarin.Forms controls of a Grid-based view that is tied
 * to a XAML file by its path attribute.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Core.Models;
using System.Runtime.CompilerServices;

namespace WelneRel.Forms.Views
{
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\ChatterFragment.xaml")]
    public partial class ChatterFragment : Grid
    {
#pragma warning disable 169, 414, 649
        private Xamarin.Forms.Grid root;
        private Xamarin.Forms.ListView list;
        private Grid input;
        private Xamarin.Forms.Entry message;
        private Xamarin.Forms.Button send;
        private Xamarin.Forms.Button settings;
#pragma warning restore 169, 414, 649
    }
}
