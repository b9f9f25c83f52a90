/*
 * Picks a display color for a scout report entry by comparing the player's level with the scouted
 * opponent's level for the stat named in the binding parameter. The parameter selects a pair of
 * lookup paths read through the resolver of the shared GameViewModel. Both values are turned into
 * integers and compared: a lower player level gives a red resource, a higher one a green gradient
 * resource, and a tie gives white.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Core;

namespace WelneRel.Forms.Views
{
	public class ScoutReportColorConverter : IValueConverter
	{
		/// <summary>
		/// Resolved once, when the converter is constructed, not on each conversion.
		/// </summary>
		readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		/// <summary>
		/// Overwritten by every Convert call that has a string parameter, then read back in the
		/// same call for the comparison.
		/// </summary>
		private ElementViewModel _playerLevel;
		private ElementViewModel _opponentLevel;

		/// <summary>
		/// Membership in this list or the defensive one decides whether the player's drill path
		/// uses the "O-" or "D-" prefix.
		/// </summary>
		string[] _offensive = new string[] { "HookShot", "ThreePointShot", "SlamDunk", "Fadeaway", "JumpShot" };
		string[] _defensive = new string[] { "Pressure", "CloseOut", "Blocking", "LowPost", "Slides" };
		public ScoutReportColorConverter()
		{
			
		}

        public object Convert(object value, Type targetType, object parameter, 
           CultureInfo culture)
        {
            string parm = parameter as string;

            if (parm != null)
			{
				if (Array.IndexOf(_offensive, parm) != -1)
				{	
                    // Example: "JumpShot" compares the player's O-JumpShot drill GameLevel with
                    // the scout entry named JumpShot.
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.System.Practice.DrillList.O-" + parameter + ".GameLevel");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout." + parameter);
				}
				else if (Array.IndexOf(_defensive, parm) != -1)
				{
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.System.Practice.DrillList.D-" + parameter + ".GameLevel");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout." + parameter);
				}
                else if (parm.ToString() == "FanBase")
                {
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.Fame.FanBase");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout.FanBase");
                }
                else if (parm.ToString() == "Athleticism")
                {
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.Fame.Athleticism");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout.Athleticism");
                }
                else if (parm.ToString() == "Marketability")
                {
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.Fame.Marketability");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout.Marketability");
                }
                else
                {
                    // Any string matching none of the names above falls back to the Experience
                    // pair.
                    _playerLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.Fame.Experience");
                    _opponentLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("UI.Systems.LockerRoom.Scout.Experience");
                }

                // Example: player 3 against opponent 5 gives RedText, 5 against 3 gives
                // GreenGradient, and 4 against 4 gives white.
                if (_playerLevel.Value.ToInt() < _opponentLevel.Value.ToInt())
                    return Application.Current.Resources["RedText"];
				
                else if (_playerLevel.Value.ToInt() > _opponentLevel.Value.ToInt())
                    return Application.Current.Resources["GreenGradient"];
                else
                    return Color.White;
            }
            // A null or non-string parameter skips all lookups.
            return Color.White;
        }

		public object ConvertBack(object value, Type targetType, object parameter, 
			CultureInfo culture)
		{
			// One-way only: a binding that writes back throws here.
			throw new NotImplementedException ();
		}
	}
}
