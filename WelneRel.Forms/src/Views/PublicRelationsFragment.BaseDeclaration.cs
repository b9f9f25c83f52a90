using Xamarin.Forms;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
	}	

}
