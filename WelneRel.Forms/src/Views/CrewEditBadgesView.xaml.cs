/*
 * Popup content that lets the user pick a crew badge: tapping a badge button stores its element's
 * Id as the "_CrewBadgeId" game parameter, refreshes the owning crew edit view, then closes the
 * popup.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CrewEditBadgesView : MaskedContentView
    {
        private readonly CrewEditView _editView;
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

        public CrewEditBadgesView(CrewEditView editView)
        {
            _editView = editView;

            InitializeComponent();
        }

        private async void OnBadgeChoice(object sender, EventArgs e)
        {
            // Both casts throw unless the sender is this Button type bound to an ElementViewModel.
            var element = (ElementViewModel)((WelneRel.Forms.Xaml.Button)sender).BindingContext;
            _gameViewModel.SetParameter("_CrewBadgeId", element.Id, false);
            // Runs after the parameter is set, so the edit view reloads the new badge.
            _editView.LoadParameters();
            await _navigation.HidePopup();
        }
    }
}
