using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// State of the rankings screens: the players of one ranking Type (Global, Crew or Team) as
	/// the server ranks them by Metric, and the player's own rank among them. IsBusy is set while
	/// rankings load.
	/// </summary>
	public class RankingViewModel : BasePropertyChanged
	{
		private const string RankingsApi = "rankings";

		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private bool _isBusy;
		private string _type;
		private List<ElementViewModel> _rankings = new List<ElementViewModel>(0);
		private Dictionary<string, int> _myRank = new Dictionary<string, int> { ["ranking"] = 0 };

		public RankingViewModel()
		{
			LoadCategoriesCommand = new Command<string>(async type => await Load(type));
		}

		public bool IsBusy
		{
			get { return _isBusy; }
			set { _isBusy = value; OnPropertyChanged(); }
		}

		public string Type
		{
			get { return _type; }
			set { _type = value; OnPropertyChanged(); }
		}

		public string Metric => "Fame".Localize();

		public List<ElementViewModel> Rankings
		{
			get { return _rankings; }
			private set { _rankings = value; OnPropertyChanged(); OnPropertyChanged(nameof(Categories)); }
		}

		/// <summary>
		/// The rankings screen lists the same players.
		/// </summary>
		public List<ElementViewModel> Categories => _rankings;

		/// <summary>
		/// The player's place under "ranking", 0 when he is not ranked.
		/// </summary>
		public Dictionary<string, int> MyRank
		{
			get { return _myRank; }
			private set { _myRank = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsMyRankVisible)); }
		}

		public bool IsMyRankVisible => _myRank["ranking"] > 0;

		public ICommand LoadCategoriesCommand { get; }

		public async Task Load(string type)
		{
			Type = type;
			IsBusy = true;
			try
			{
				var api = new ApiViewModel(RankingsApi);
				api.Parameters["type"] = type;
				await api.Call();

				var me = _gameViewModel.State.Username;
				Rankings = api.Results;
				MyRank = new Dictionary<string, int> { ["ranking"] = api.Results.FindIndex(r => r.Id == me) + 1 };
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
