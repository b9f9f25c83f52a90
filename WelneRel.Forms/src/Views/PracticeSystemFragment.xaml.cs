namespace WelneRel.Forms.Views
{
    using WelneRel.Core;
    using WelneRel.Forms.Xaml;

    public partial class PracticeSystemFragment : MaskedContentView
    {
    }
}
