/*
 * Adds a parentValues array field to each of the two sponsorship template classes.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : MaskedContentView
	{
		private sealed partial class SponsorshipAvailableTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class SponsorshipActiveTemplate
		{
			internal object[] parentValues;
		}
	}
}
