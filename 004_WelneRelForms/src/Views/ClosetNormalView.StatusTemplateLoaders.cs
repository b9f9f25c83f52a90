using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		/// <summary>
		/// The status templates InitializeComponent names, one per Status value; each builds its
		/// row from the pieces beside it.
		/// </summary>
		private sealed class tn
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => new GearButtonsTemplate { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed class to
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => root.LoadDataTemplate();
		}

		private sealed class tp
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => ClosetNormalView.LoadDataTemplate(parentValues);
		}

		private sealed class tq
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => new TemplateClosure { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed class tr
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => LoadCollectTemplate(parentValues);
		}

		private sealed class ts
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => new UpgradingTemplate { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed partial class tt
		{
			internal object[] parentValues;
			internal ClosetNormalView root;
		}

		private sealed partial class GearButtonsTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class TemplateClosure
		{
			internal object[] parentValues;
		}

		private sealed partial class UpgradingTemplate
		{
			internal object[] parentValues;
		}
	}
}
