/*
 * A popup that shows a fixed re-login message; its OK handler logs the app out, then replaces the
 * main page with the login page.
 */
using System;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class LogoutPopUp : Border
    {
        public LogoutPopUp()
        {
            InitializeComponent();
            BindingContext = "Sorry, an error has occurred that requires you to login again.";
        }

        async void OnOk(object sender, EventArgs e)
        {
            var navigationService = ServiceContainer.Resolve<NavigationService>();
            // The logout is awaited before the page switch.
            await ((App)App.Current).Logout();
            navigationService.SetMainPage<LoginPage>();
        }
    }
}
