namespace WelneRel.Forms.Views
{
	using WelneRel.Forms.Xaml;

	public partial class BoosterItemFragment : MaskedContentView
	{
	}
}
