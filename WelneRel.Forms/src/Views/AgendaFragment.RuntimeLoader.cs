/*
 * Builds this view's content from its XAML at runtime, then binds the named list and particle view
 * to their fields.
 */
using WelneRel.Core.Container;
using WelneRel.Core.Model;
using WelneRel.Core.Sync;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views {
	public partial class AgendaFragment : MaskedContentView {
		private void __InitComponentRuntime ()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::WelneRel.Forms.Views.AgendaFragment));
			// This lookup relies on the XAML loaded above, since names only resolve once that
			// element tree exists.
			_list = this.FindByName<global::Xamarin.Forms.ListView> ("_list");
			_particleView = this.FindByName<global::WelneRel.Forms.Xaml.ParticleView> ("_particleView");
		}
	}
}
