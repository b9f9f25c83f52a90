using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The rankings app: tabs Global, Crew and Team load that ranking and open its list.
	/// </summary>
	public partial class RankingsFragment : MaskedContentView
	{
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public RankingsFragment()
		{
			InitializeComponent();
			_listView.ItemTemplate = new DataTemplate(LoadDataTemplate);
			BindingContext = new RankingViewModel();
		}
	}
}
