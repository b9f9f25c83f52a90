/*
 * Declares GearClosetFragment's view fields and ItemsViewCount, a plain wrapper over
 * ItemsViewCountProperty.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;
using WelneRelButton = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
    public partial class GearClosetFragment : Grid
    {
        private ScrollView _scrollView;
        private ItemsView _itemsView;
        private StackLayout _itemsViewStackLayout;
        private WelneRelButton _slotLockedMessage;
        private Label _unlocksAtText;
        private WelneRelButton _topsButton;
        private WelneRelButton _outerwearButton;
        private WelneRelButton _bottomsButton;
        private WelneRelButton _shoesButton;
        private WelneRelButton _accessoryButton;

        /// <summary>
        /// The number of items in the inventory.
        /// </summary>
        public int ItemsViewCount
        {
            // The cast throws if the property holds anything but an int; the accessors add no
            // logic of their own.
            get { return (int)GetValue(ItemsViewCountProperty); }
            set { SetValue(ItemsViewCountProperty, value); }
        }
    }
}
