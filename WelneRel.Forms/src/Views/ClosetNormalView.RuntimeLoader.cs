/*
 * Builds this closet view at runtime by applying its XAML markup to the instance.
 */
using WelneRel.Core.Models;
using Newtonsoft.Json;
using WelneRel.Forms.Models;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// Interaction logic for the Normal Closet border.
    /// </summary>
    public partial class ClosetNormalView : WelneRel.Forms.Xaml.Border
    {
		void __InitComponentRuntime ()
		{
			// The type argument decides which view's XAML is looked up and loaded onto this
			// existing object.
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof (global::WelneRel.Forms.Views.ClosetNormalView));
		}
    }
}
