/*
 * Declares the parentValues slot of EarningsCardView's nested card template.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class EarningsCardView : TemplateView
	{
		private sealed partial class CardTemplate
		{
			internal object[] parentValues;
		}
	}
}
