namespace WelneRel.Forms.Views
{
	public partial class HealthMealBoostListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		/// <summary>
		/// The meal list's row loader: the activity row of LoadDataTemplate.
		/// </summary>
		private sealed class ActivityRowLoader
		{
			internal object[] parentValues;
			internal HealthMealBoostListFragment root;

			internal object LoadDataTemplate()
			{
				return root.LoadDataTemplate().CreateContent();
			}
		}
	}
}
