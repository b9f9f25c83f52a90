using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelneRel.Forms.Views
{
    public partial class CrewEditView : Grid
    {
        readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private object _currentBadge;

        public CrewEditView ()
        {
            InitializeComponent ();

            LoadParameters();
        }

        public void LoadParameters()
        {
            // This is used to preserve unsaved crew badge edits from the 'crest editor' 
            _currentBadge = _gameViewModel.GetParameter("_CrewBadgeId");

            // This is used to load the pre-existing saved crew badge value if our crew badge reset parameter is null
            if(_currentBadge == null)
            {
                _currentBadge = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew.BadgeId").Value;
            }

            // Sets our crew badge image to the proper badge
            _crewBadgePreview.Source = (_currentBadge ?? "EmptyCrewBadge") + ".png";

            /* This two step assignment process accounts for some weird happenings with our unsaved parameter values.
                It feels super messy. 
                Step 1: Assigns our type picker to our saved crew type value (0 stands for null, which is what is saved by default)
                Step 2: Assigns our picker to our unsaved crew type value (crew edit buffer value)
            */
            var myCrewType = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew.Type").Value.ToInt();
            if (myCrewType != 0 && _gameViewModel.GetParameter("_CrewType") == null)
            {
                // Saved types are 1-based with 0 meaning none, so a saved 3 selects picker index
                // 2.
                _type.SelectedIndex = myCrewType - 1;
            }
            else
            {
                // A buffered choice from an earlier visit to this screen takes precedence over the
                // saved type.
                _type.SetSelected(_gameViewModel.GetParameter("_CrewType") as string);
            }

            // Same thing as above block, but for language
            var myCrewLang = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew.Language").Value.ToInt();
            if (myCrewLang != 0 && _gameViewModel.GetParameter("_CrewLang") == null)
            {
                // Same 1-based mapping as the crew type.
                _language.SelectedIndex = myCrewLang - 1;
            }
            else
            {
                _language.SetSelected(_gameViewModel.GetParameter("_CrewLang") as string);
            }

        }

        private void SetParameters()
        {
            _gameViewModel.SetParameter("_CrewName", _name.Text);
            _gameViewModel.SetParameter("_CrewMantra", _mantra.Text);
            _gameViewModel.SetParameter("_FameReq", _fame.Text);
            // An empty selection leaves any earlier buffered type untouched.
            if (_type.SelectedItem != null)
            {
                _gameViewModel.SetParameter("_CrewType", _type.SelectedItem);
            }

            if (_language.SelectedItem != null)
            {
                _gameViewModel.SetParameter("_CrewLang", _language.SelectedItem);
            }
            // Unlike type and language, a null badge is written too.
            _gameViewModel.SetParameter("_CrewBadgeId", _currentBadge);
        }

        //  Edits our crew on select
        async void EditCrew(object sender, EventArgs e)
        {
            await _navigation.ShowSpinner();

            // The buffer must be written before either edit action runs.
            SetParameters();

            // The name action only runs when the text differs from the saved name. Its failure
            // ends the save before the main edit runs.
            if (_gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew.Name").Value.ToString() != _name.Text)
            {
                var reason2 = await _gameViewModel.Resolver.Lookup<ActionViewModel>("Systems.Crew.CrewSetup.EditCrewName").Execute();
                if (reason2 != null)
                {
                    await _navigation.HideSpinner();
                    return;
                }
            }


            var reason = await _gameViewModel.Resolver.Lookup<ActionViewModel>("Systems.Crew.CrewSetup.EditCrew").Execute();
            // On failure the view stays open with the entered values intact.
            if (reason == null)
            {
                await _navigation.ReplacePopup<CrewView>();
            }

            await _navigation.HideSpinner();
        }

        //  Browse to our badge selection
        async void ChooseBadge(object sender, EventArgs e)
        {            
            // Buffers the current edits before the badge popup opens. On reload the badge, type
            // and language are read back here.
            SetParameters();
            await _navigation.ShowPopup(() => new CrewEditBadgesView(this));
        }
    }
}
