using Xamarin.Forms;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// The gear slot buttons: an empty slot and a slot holding an item.
	/// </summary>
	public class EquipButtonPage : ContentPage
	{
		public EquipButtonPage()
		{
			Title = "EquipButton";

			Content = new Border
			{
				StartColor = (Color)Application.Current.Resources["GearStartColor"],
				EndColor = (Color)Application.Current.Resources["GearEndColor"],
				Angle = -55,
				Children =
				{
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Spacing = 20,
						HorizontalOptions = LayoutOptions.Center,
						VerticalOptions = LayoutOptions.Center,
						Children = { new EmptyGearItemView(), new GearItemButtonView() }
					}
				}
			};
		}
	}
}
