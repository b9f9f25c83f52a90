using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The player's card: avatar, name, number and position, team, level and record. It opens as a
	/// popup (the avatar button) or as the locker room's player tab, where it has no close button.
	/// </summary>
	public partial class PlayerView : Border
	{
		public PlayerView()
		{
			InitializeComponent();
		}

		protected override void OnParentSet()
		{
			base.OnParentSet();
			_closeButton.IsVisible = !(Parent is LazyContentView);
		}
	}
}
