using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : MaskedContentView
	{
		private ListView _listView;
		private MultiLabel _offeredLabel;

		/// <summary>
		/// What the contact offers, each item by the template its Template value names; the
		/// header counts them.
		/// </summary>
		private void InitializeList()
		{
			_listView.ItemTemplate = new StatusTemplateSelector { ElementName = "Template" };
			_offeredLabel.SetBinding(MultiLabel.Value1Property, ((IMarkupExtension<BindingBase>)new ElementExtension { Path = "Elements.Count", Id = "This.Offered" })
				.ProvideValue(CreateValueTarget(MultiLabel.Value1Property, _offeredLabel, _listView, this)));
		}

		private sealed partial class DataTemplateLoader
		{
			internal object[] parentValues;
		}

		/// <summary>
		/// A personal trainer offers exercises and their gains.
		/// </summary>
		private sealed class PersonalTrainerTemplateLoader
		{
			internal object[] parentValues;
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate() => root.LoadDataTemplate();
		}

		/// <summary>
		/// A publicist offers deals: payout, term, pay frequency and the wins they need.
		/// </summary>
		private sealed class PublicistTemplateLoader
		{
			internal object[] parentValues;
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate() => new DataTemplateLoader { parentValues = parentValues }.LoadDataTemplate();
		}

		/// <summary>
		/// Treatments and styles are offered with their benefits.
		/// </summary>
		private sealed class TreatmentsTemplateLoader
		{
			internal object[] parentValues;
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate() => new BenefitGroupTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		private sealed class StylistTemplateLoader
		{
			internal object[] parentValues;
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate() => new BenefitGroupTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		/// <summary>
		/// One benefit: its name and amount on a dotted line.
		/// </summary>
		private sealed class BenefitItemTemplate
		{
			internal object[] parentValues;
			internal BizTeamDetailsListFragment root;

			internal object LoadDataTemplate()
			{
				var line = new DottedLine { HorizontalOptions = LayoutOptions.FillAndExpand };
				line.SetBinding(DottedLine.LeftTextProperty, Bind(new ElementExtension { Path = "Id" }, DottedLine.LeftTextProperty, line));
				line.SetBinding(DottedLine.RightTextProperty, Bind(new ElementExtension { Path = "Value" }, DottedLine.RightTextProperty, line));
				line.LeftColor = (Color)Application.Current.Resources["Gray"];
				line.RightColor = (Color)Application.Current.Resources["Gray"];
				return line;
			}

			private BindingBase Bind(ElementExtension extension, BindableProperty property, DottedLine line)
			{
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateValueTarget(property, line, root));
			}
		}
	}
}
