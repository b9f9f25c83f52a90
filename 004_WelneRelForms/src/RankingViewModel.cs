using WelneRel.Core;

namespace WelneRel.Forms
{
	/// <summary>
	/// State of the rankings screens; IsBusy is set while rankings load.
	/// </summary>
	public class RankingViewModel : BasePropertyChanged
	{
		private bool _isBusy;

		public bool IsBusy
		{
			get { return _isBusy; }
			set { _isBusy = value; OnPropertyChanged(); }
		}
	}
}
