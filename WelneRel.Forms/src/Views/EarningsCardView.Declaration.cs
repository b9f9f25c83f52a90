using Xamarin.Forms;
using WelneRel.Core.Models;
namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Earnings card view.
	/// </summary>
	public partial class EarningsCardView : Xaml.TemplateView
	{

	}
}
