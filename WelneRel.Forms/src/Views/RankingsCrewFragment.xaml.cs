/*
 * Code-behind for a XAML view, whose constructor only loads its markup-defined content.
 */
using System.CodeDom.Compiler;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class RankingsCrewFragment : MaskedContentView
	{
		public RankingsCrewFragment()
		{
			InitializeComponent();
		}
	}
}
