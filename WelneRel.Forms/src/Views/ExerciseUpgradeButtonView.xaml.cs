/*
 * A compiled-XAML button that hides itself when its binding context is an ElementViewModel with no
 * element whose Id is "Status"; otherwise it leaves IsVisible unchanged.
 */
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ExerciseUpgradeButtonView : WelneRel.Forms.Xaml.Button
	{
		public ExerciseUpgradeButtonView ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var viewmodel = BindingContext as ElementViewModel;
            // A null or non-ElementViewModel context skips the check entirely, and FirstOrDefault
            // yields null only when no element matches.
            if (viewmodel != null && viewmodel.Elements.FirstOrDefault(e => e.Id == "Status") == null)
                // No Experience => Not Built => No Upgrades!
                IsVisible = false;
        }
	}
}
