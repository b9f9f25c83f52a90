using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A crew's profile and members. On the crew screen (IsCrewScreen) it shows the player's own
	/// crew, otherwise the crew that is its binding context; HideManagementButton hides the edit
	/// button, as for crews of others.
	/// </summary>
	public partial class CrewProfileView : MaskedContentView
	{
		public static readonly BindableProperty HideManagementButtonProperty = BindableProperty.Create(nameof(HideManagementButton), typeof(bool), typeof(CrewProfileView), false, propertyChanged: (b, o, n) => ((CrewProfileView)b)._manageButton.IsVisible = !(bool)n);
		public static readonly BindableProperty IsCrewScreenProperty = BindableProperty.Create(nameof(IsCrewScreen), typeof(bool), typeof(CrewProfileView), false, propertyChanged: OnIsCrewScreenChanged);

		public CrewProfileView()
		{
			InitializeComponent();
			_members.ItemTemplate = new DataTemplate(new MemberRowTemplate().LoadDataTemplate);
		}

		public bool HideManagementButton
		{
			get { return (bool)GetValue(HideManagementButtonProperty); }
			set { SetValue(HideManagementButtonProperty, value); }
		}

		public bool IsCrewScreen
		{
			get { return (bool)GetValue(IsCrewScreenProperty); }
			set { SetValue(IsCrewScreenProperty, value); }
		}

		private static void OnIsCrewScreenChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if ((bool)newValue)
				bindable.BindingContext = ServiceContainer.Resolve<GameViewModel>().Resolver.Lookup<ElementViewModel>("Player.Properties.MyCrew");
		}
	}
}
