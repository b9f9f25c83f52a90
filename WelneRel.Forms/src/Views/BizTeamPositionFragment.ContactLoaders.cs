using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamPositionFragment : MaskedContentView
	{
		private StackLayout _stack;
		private Label _labelTitle;

		private sealed partial class PositionTemplate
		{
			internal object[] parentValues;
			internal BizTeamPositionFragment root;
		}

		private sealed partial class ForHireContactTemplate
		{
			internal object[] parentValues;
			internal BizTeamPositionFragment root;
		}

		/// <summary>
		/// The hired contact's card: its contract, the list of what it offers, fire or speed up.
		/// </summary>
		private object LoadCurrentContact()
		{
			return new PositionTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();
		}

		/// <summary>
		/// A contact to hire (for hire, locked, or a former one): its terms and the hire button.
		/// The hire button fades the sections (_stack, by name) while the hire runs.
		/// </summary>
		private object LoadForHireContact()
		{
			if (NameScope.GetNameScope(this) == null)
			{
				var scope = new NameScope();
				((INameScope)scope).RegisterName("_stack", _stack);
				NameScope.SetNameScope(this, scope);
			}

			return new ForHireContactTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();
		}

		private object LoadLockedContact()
		{
			return LoadForHireContact();
		}

		private object LoadFormerContact()
		{
			return LoadForHireContact();
		}

		/// <summary>
		/// Contract terms and benefits are name and value lines.
		/// </summary>
		private sealed class BenefitTemplate
		{
			internal object[] parentValues;
			internal BizTeamPositionFragment root;

			internal object LoadDataTemplate() => new PositionListScope.PositionLineTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		private sealed class HireContractLineTemplate
		{
			internal object[] parentValues;
			internal BizTeamPositionFragment root;

			internal object LoadDataTemplate() => new PositionListScope.PositionLineTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}

		private sealed class HireBenefitLineTemplate
		{
			internal object[] parentValues;
			internal BizTeamPositionFragment root;

			internal object LoadDataTemplate() => new PositionListScope.PositionLineTemplate { parentValues = parentValues, root = root }.LoadDataTemplate();
		}
	}
}
