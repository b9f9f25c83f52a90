using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The house place: the current house, its construction while an upgrade runs, and its built
	/// rooms laid out on the room grid; a room opens its detail.
	/// </summary>
	public partial class HouseFragment : MaskedContentView
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public HouseFragment()
		{
			InitializeComponent();

			_building.CollectParticleView = _particleView;
			UpdateRooms();
		}

		/// <summary>
		/// Rebuilds the room tiles from the player's rooms that are built, each at its X and Y.
		/// </summary>
		public void UpdateRooms()
		{
			_rooms.Children.Clear();

			var rooms = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.House.Rooms");
			if (rooms == null)
				return;

			foreach (var room in rooms.Elements)
			{
				if (room.LookupChildAsInt("Built") != 1)
					continue;

				var view = new RoomView
				{
					BindingContext = room,
					XValue = room.LookupChildAsInt("X"),
					YValue = room.LookupChildAsInt("Y"),
					Text = room.Id.Localize()
				};
				view.Clicked += OnRoomClicked;
				_rooms.Children.Add(view);
			}
		}

		private async void OnRoomClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<UpgradeRoomDetailView>(((View)sender).BindingContext);
		}
	}
}
