using Xamarin.Forms;
using WelneRel.Forms.Managers;
using WelneRel.Core.Models;
using WelneRel.Core.Classes;
namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Earnings card view.
	/// </summary>
	public partial class EarningsCardView : Xaml.TemplateView
	{

	}
}
