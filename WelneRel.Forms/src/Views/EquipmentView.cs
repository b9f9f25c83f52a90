/*
 * Declares two EquipmentView view fields: a Xaml Button and a Label.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class EquipmentView : Grid
	{
		private WelneRel.Forms.Xaml.Button _slotLockedMessage;
		private Label _unlocksAtText;
	}
}
