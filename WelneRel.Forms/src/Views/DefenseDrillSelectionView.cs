/*
 * Fields for the five defense drills. Each drill has a draggable view, a button, a beacon and a
 * border, held under matching names.
 */
using WelneRel.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
	public partial class DefenseDrillSelectionView
	{
		private DraggableContentView _blockDraggableView, _lowpostDraggableView, _pressureDraggableView, _closeOutDraggableView, _slidesDraggableView;
		private Button _blockButton, _lowPostButton, _pressureButton, _closeOutButton, _slidesButton;
		private BeaconView _blockBeacon, _lowPostBeacon, _pressureBeacon, _closeOutBeacon, _slidesBeacon;
		private Border _blockBorder, _lowpostBorder, _pressureBorder, _closeoutBorder, _slidesBorder;
	}
}
