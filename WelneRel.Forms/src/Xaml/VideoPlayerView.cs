using WelneRel.Core.Extensions;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Plays the intro clip FileSource (the platform renderer plays it). ShowDialog shows the
	/// tutorial text of IntroDialogStep, keyed "Intro" plus the step, on the page's dialog.
	/// </summary>
	public class VideoPlayerView : View
	{
		public static readonly BindableProperty FileSourceProperty = BindableProperty.Create(nameof(FileSource), typeof(VideoFile), typeof(VideoPlayerView), VideoFile.None);
		public static readonly BindableProperty IntroDialogStepProperty = BindableProperty.Create(nameof(IntroDialogStep), typeof(DialogStep), typeof(VideoPlayerView), DialogStep.Vid);

		public VideoFile FileSource { get { return (VideoFile)GetValue(FileSourceProperty); } set { SetValue(FileSourceProperty, value); } }
		public DialogStep IntroDialogStep { get { return (DialogStep)GetValue(IntroDialogStepProperty); } set { SetValue(IntroDialogStepProperty, value); } }

		public void ShowDialog()
		{
			Element parent = this;
			while (parent != null && !(parent is BasePage))
				parent = parent.Parent;

			((BasePage)parent)?.TutorialDialog?.Show(("Intro" + IntroDialogStep).Localize());
		}
	}
}
