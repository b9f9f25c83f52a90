using Xamarin.Forms;
using WelneRel.Forms.ViewModels;
using System.Xml.Serialization;
using Newtonsoft.Json;
using WelneRel.Core.UI.ViewModels;
using WelneRel.Core.UI.Services;
using WelneRel.Core.UI.Algebra;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
	}	

}
