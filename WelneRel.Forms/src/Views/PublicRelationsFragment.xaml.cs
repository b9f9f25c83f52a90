/*
 * Sets up a panel with two lists: one shows a single sponsorship element fetched by key from the
 * game view model's resolver, and the other shows events. Each list gets row templates stored in
 * its Resources under status names. A click handler shows or hides the details panel.
 */
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using System.Xml.Serialization;

namespace WelneRel.Forms.Views
{
    public partial class PublicRelationsFragment : MaskedContentView
    {
        public PublicRelationsFragment()
        {
            // This must run first, because it creates the named elements used below, such as
            // _sponsorship and _events.
            this.InitializeComponent();
            // The collection starts with exactly one item, the element found under this key, so
            // the sponsorship list begins with a single row.
            var sponsorship = new SafeObservableCollection<ElementViewModel> { ServiceContainer.Resolve<GameViewModel>().Resolver.Lookup<ElementViewModel>("Player.System.PR.Sponsorship") };
            // Only the Available and Active templates receive the list and this view as
            // parentValues; the Expired template is built without them.
            var parents = new object[] { _sponsorship, this };
            _sponsorship.Resources["Inactive"] = new DataTemplate(CreateNoOffersView);
            _sponsorship.Resources["Available"] = new DataTemplate(new SponsorshipAvailableTemplate { parentValues = parents }.LoadDataTemplate);
            _sponsorship.Resources["Active"] = new DataTemplate(new SponsorshipActiveTemplate { parentValues = parents }.LoadDataTemplate);
            _sponsorship.Resources["Expired"] = new DataTemplate(new SponsorshipExpiredTemplate().LoadDataTemplate);
            // The selector gets the same collection that feeds the list as its Target, while the
            // templates it can use sit in the list's Resources under the keys above.
            _sponsorship.ItemTemplate = new StatusTemplateSelector { Target = sponsorship };
            _sponsorship.ItemsSource = sponsorship;
            _events.Resources["Running"] = new DataTemplate(LoadEventQueueTemplate);
            _events.Resources["Collect"] = new DataTemplate(new CollectItemTemplate(this).LoadDataTemplate);
            _events.Resources["Waiting"] = new DataTemplate(CreateWaitingRunView);
            // The list built its rows in InitializeComponent, before its templates were here.
            _events.Refresh();
        }

        /// <summary>
        /// Each click flips the panel's visibility, so a second click returns it to how it started.
        /// </summary>
        void OnDetailsClicked(object sender, System.EventArgs e)
        {
            // The details button and the panel's close button both toggle the sponsorship details.
            _details.IsVisible = !_details.IsVisible;
        }
    }
}
