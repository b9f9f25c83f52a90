/*
 * Adds a parentValues array field to the indexer row template.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class RankingsFragment : MaskedContentView
	{
		private sealed partial class IndexerRowTemplate
		{
			internal object[] parentValues;
		}
	}
}
