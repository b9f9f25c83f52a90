/*
 * Loader classes for the closet view's templates, one per status, each holding the parent values
 * and root it is given. Each LoadDataTemplate hands off its work: it passes parentValues on to a
 * row template class or to a static loader, or it calls the root view's own LoadDataTemplate.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		/// <summary>
		/// The status templates InitializeComponent names, one per Status value; each builds its
		/// row from the pieces beside it.
		/// </summary>
		private sealed class DoneTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			/// <summary>
			/// Only parentValues is passed on, since GearButtonsTemplate has no root field.
			/// </summary>
			internal object LoadDataTemplate() => new GearButtonsTemplate { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed class DeliveringTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			/// <summary>
			/// Delivering uses the root view's own template, so root must be set first; a null root
			/// throws here.
			/// </summary>
			internal object LoadDataTemplate() => root.LoadDataTemplate();
		}

		private sealed class ReadyTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			/// <summary>
			/// Ready calls the static overload with parentValues and does not use the root
			/// instance.
			/// </summary>
			internal object LoadDataTemplate() => ClosetNormalView.LoadDataTemplate(parentValues);
		}

		private sealed class DeconstructingTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => new FlippingTimerTemplate { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed class DeconstructedTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			/// <summary>
			/// Deconstructed builds its row through LoadCollectTemplate with the same parent
			/// values.
			/// </summary>
			internal object LoadDataTemplate() => LoadCollectTemplate(parentValues);
		}

		private sealed class UpgradingTemplateLoader
		{
			internal object[] parentValues;
			internal ClosetNormalView root;

			internal object LoadDataTemplate() => new UpgradingTemplate { parentValues = parentValues }.LoadDataTemplate();
		}

		private sealed partial class UpgradedTemplate
		{
			internal object[] parentValues;
			internal ClosetNormalView root;
		}

		private sealed partial class GearButtonsTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class FlippingTimerTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class UpgradingTemplate
		{
			internal object[] parentValues;
		}
	}
}
