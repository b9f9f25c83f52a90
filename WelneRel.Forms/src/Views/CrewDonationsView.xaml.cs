/*
 * Builds this view's visual content by loading its XAML markup onto the instance at runtime.
 */
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views {
	public partial class CrewDonationsView : WelneRel.Forms.Xaml.MaskedContentView {
		private  void __InitComponentRuntime() {
			// The type argument tells the loader which markup to find and apply.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::WelneRel.Forms.Views.CrewDonationsView));
		}
	}
}
