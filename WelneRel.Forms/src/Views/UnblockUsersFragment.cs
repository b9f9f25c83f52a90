using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The unblock players fragment.
	/// </summary>
	public partial class UnblockUsersFragment : Xaml.MaskedContentView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UnblockUsersFragment"/> class.
		/// </summary>
		public UnblockUsersFragment()
		{
			// Builds the XAML layout; without it the list and back button never exist.
			InitializeComponent();
		}
	}
}
