using System;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A gift box drawn from four layers: back sides, the item inside, front sides and the lid.
	/// Open lifts the lid away and raises the item, then calls back; TakeGift closes it again. AnimationComplete is raised
	/// when the box's own entry animation ends.
	/// </summary>
	public class ShoeBoxView : Grid, IAnimationComplete
	{
		private const uint OpenLength = 600;

		public static readonly BindableProperty ItemImageProperty = BindableProperty.Create(nameof(ItemImage), typeof(ImageSource), typeof(ShoeBoxView), null);
		public static readonly BindableProperty LidsImageProperty = BindableProperty.Create(nameof(LidsImage), typeof(ImageSource), typeof(ShoeBoxView), null);
		public static readonly BindableProperty FrontSidesImageProperty = BindableProperty.Create(nameof(FrontSidesImage), typeof(ImageSource), typeof(ShoeBoxView), null);
		public static readonly BindableProperty BackSidesImageProperty = BindableProperty.Create(nameof(BackSidesImage), typeof(ImageSource), typeof(ShoeBoxView), null);
		public static readonly BindableProperty BoxTypeProperty = BindableProperty.Create(nameof(BoxType), typeof(ShoeBoxType), typeof(ShoeBoxView), ShoeBoxType.FreeBox);

		private readonly Xaml.Image _item = new Xaml.Image { Opacity = 0 };
		private readonly Xaml.Image _lid = new Xaml.Image();
		private bool _isOpen;

		public event EventHandler AnimationComplete;

		public ShoeBoxView()
		{
			var back = new Xaml.Image();
			var front = new Xaml.Image();
			back.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(BackSidesImage), source: this));
			_item.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(ItemImage), source: this));
			front.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(FrontSidesImage), source: this));
			_lid.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(LidsImage), source: this));
			Children.Add(back);
			Children.Add(_item);
			Children.Add(front);
			Children.Add(_lid);
		}

		public ImageSource ItemImage { get { return (ImageSource)GetValue(ItemImageProperty); } set { SetValue(ItemImageProperty, value); } }
		public ImageSource LidsImage { get { return (ImageSource)GetValue(LidsImageProperty); } set { SetValue(LidsImageProperty, value); } }
		public ImageSource FrontSidesImage { get { return (ImageSource)GetValue(FrontSidesImageProperty); } set { SetValue(FrontSidesImageProperty, value); } }
		public ImageSource BackSidesImage { get { return (ImageSource)GetValue(BackSidesImageProperty); } set { SetValue(BackSidesImageProperty, value); } }

		/// <summary>
		/// Chooses the sound of opening: a free box collects, a backpack box uses an item, a
		/// level-up box unlocks.
		/// </summary>
		public ShoeBoxType BoxType { get { return (ShoeBoxType)GetValue(BoxTypeProperty); } set { SetValue(BoxTypeProperty, value); } }

		/// <summary>
		/// Opens the box once; later calls only call back.
		/// </summary>
		public async void Open(System.Action opened)
		{
			if (!_isOpen)
			{
				_isOpen = true;
				ServiceContainer.Resolve<ISoundManager>().PlaySound(OpenSound);
				var lift = -ResolutionExtensions.Scale(120);
				await System.Threading.Tasks.Task.WhenAll(
					_lid.TranslateTo(0, lift, OpenLength, Easing.CubicOut),
					_lid.FadeTo(0, OpenLength),
					_item.FadeTo(1, OpenLength),
					_item.TranslateTo(0, lift / 2, OpenLength, Easing.SpringOut));
			}

			opened?.Invoke();
		}

		/// <summary>
		/// Shows the box already open, as Open leaves it.
		/// </summary>
		public void OpenWithoutAnimation()
		{
			_isOpen = true;
			_lid.Opacity = 0;
			_lid.TranslationY = -ResolutionExtensions.Scale(120);
			_item.Opacity = 1;
			_item.TranslationY = -ResolutionExtensions.Scale(60);
		}

		/// <summary>
		/// The gift is taken out: the box is shown closed again, ready for the next one.
		/// </summary>
		public void TakeGift()
		{
			_isOpen = false;
			_lid.Opacity = 1;
			_lid.TranslationY = 0;
			_item.Opacity = 0;
			_item.TranslationY = 0;
		}

		public void OnAnimationComplete()
		{
			AnimationComplete?.Invoke(this, EventArgs.Empty);
		}

		private SoundFile OpenSound
		{
			get
			{
				switch (BoxType)
				{
					case ShoeBoxType.Backpack:
						return SoundFile.UseItem;
					case ShoeBoxType.LevelUp:
						return SoundFile.UnlockSystem;
					default:
						return SoundFile.Collect;
				}
			}
		}
	}
}
