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
            // Builds the XAML tree; named fields such as _details stay null until this runs.
            this.InitializeComponent();
            var sponsorship = new SafeObservableCollection<ElementViewModel> { ServiceContainer.Resolve<GameViewModel>().Resolver.Lookup<ElementViewModel>("Player.System.PR.Sponsorship") };
            _sponsorship.ItemTemplate = new StatusTemplateSelector { Target = sponsorship };
            _sponsorship.ItemsSource = sponsorship;
            _events.Resources["Running"] = new DataTemplate(LoadEventQueueTemplate);
        }

        void OnDetailsClicked(object sender, System.EventArgs e)
        {
            // The details button and the panel's close button both toggle the sponsorship details.
            _details.IsVisible = !_details.IsVisible;
        }
    }
}
