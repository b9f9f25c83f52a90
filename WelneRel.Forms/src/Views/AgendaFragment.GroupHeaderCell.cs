/*
 * Builds the group header cell for the agenda list. It is a ViewCell of scaled height holding a
 * bold, vertically centred label that shows the bound item's Key. The text colour is looked up
 * first in this view's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Core;
using WelneRel.Core.Model.Person;
using WelneRel.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http;
using WelneRel.Core.Managers;
using WelneRel.Forms.Services;
using WelneRel.Forms.Resources.Strings;

namespace WelneRel.Forms.Views
{
    public partial class AgendaFragment : MaskedContentView
    {
        public AgendaFragment ()
		{
			InitializeComponent ();
		}

        private ViewCell CreateAgendaGroupHeaderCell()
        {
            var cell = new ViewCell();
            // The scaling markup extensions are called directly from code with no service
            // provider, so this cell gets the same scaling that XAML applies; 20 is the unscaled
            // height.
            cell.Height = ((IMarkupExtension<double>)new ScaleExtension { Value = 20d }).ProvideValue(null);

            var label = new Label();
            label.Margin = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(20, 0, 0, 0) }).ProvideValue(null);
            // The text follows the Key property of whatever item the cell is bound to.
            label.SetBinding(Label.TextProperty, "Key");
            label.TextColor = (Color)FindResource("AgendaText");
            label.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            label.VerticalTextAlignment = TextAlignment.Center;
            label.FontSize = ((IMarkupExtension<double>)new ScaleExtension { Value = 16d }).ProvideValue(null);

            cell.View = label;
            return cell;
        }

        private object FindResource(string key)
        {
            object value;
            // A key found in this view's own resources wins. Otherwise the application-wide
            // dictionary is consulted.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
