using System;
using System.Linq;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;

namespace WelneRel.Forms.Views
{
	public partial class ChatterFragment : Grid
	{
		private ItemsView _list;

		/// <summary>
		/// Each message is shown by the template its Template value names (e.g.
		/// "messageTemplate") among the templates InitializeComponent keeps in Resources.
		/// </summary>
		public ChatterFragment()
		{
			InitializeComponent();

			_list.Resources.MergedDictionaries.Add(Resources);
			_list.ItemTemplate = new StatusTemplateSelector { ElementName = "Template" };
		}

		/// <summary>
		/// The delete button of a message runs the message's Delete action.
		/// </summary>
		private async void OnDelete(object sender, EventArgs e)
		{
			var message = (sender as BindableObject)?.BindingContext as ElementViewModel;
			var delete = message?.Actions.FirstOrDefault(a => a.Id == "Delete");
			if (delete != null && delete.IsEnabled)
				await delete.Execute();
		}

		private sealed partial class ChatterTemplate
		{
			internal object[] parentValues;
			internal ChatterFragment root;
		}

		private sealed class MessageTemplateLoader
		{
			internal object[] parentValues;
			internal ChatterFragment root;

			internal object LoadDataTemplate() => new ChatterTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		private sealed class CollectionTemplateLoader
		{
			internal object[] parentValues;
			internal ChatterFragment root;

			internal object LoadDataTemplate() => new ChatterTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		/// <summary>
		/// A message that leads somewhere: the card with a navigate and a delete button.
		/// </summary>
		private sealed class NavigationTemplateLoader
		{
			internal object[] parentValues;
			internal ChatterFragment root;

			internal object LoadDataTemplate()
			{
				var card = (View)root.LoadDataTemplate();
				var delete = (Xaml.Button)NameScope.GetNameScope(card).FindByName("_delete");
				delete.Clicked += root.OnDelete;
				return card;
			}
		}

		private sealed class NotificationTemplateLoader
		{
			internal object[] parentValues;
			internal ChatterFragment root;

			internal object LoadDataTemplate() => new NotificationTemplate().LoadDataTemplate();
		}

		private sealed class RateAppTemplateLoader
		{
			internal object[] parentValues;
			internal ChatterFragment root;

			internal object LoadDataTemplate() => root.LoadRateAppTemplate();
		}
	}
}
