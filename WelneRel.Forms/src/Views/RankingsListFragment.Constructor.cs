using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A ranking's players (the RankingViewModel of the tab the player chose) and his own rank;
	/// a player opens his profile.
	/// </summary>
	public partial class RankingsListFragment : MaskedContentView
	{
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public RankingsListFragment()
		{
			InitializeComponent();
			_listView.ItemTemplate = new DataTemplate(LoadDataTemplate);
		}

		private async void OnRowTapped(object sender, ItemTappedEventArgs e)
		{
			await _navigation.PushFragment<RankingsPlayerFragment>(e.Item);
		}
	}
}
