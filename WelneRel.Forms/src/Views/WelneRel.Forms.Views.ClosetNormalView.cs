/*
 * Builds one horizontal row of views for a delivery timer and returns it from LoadDataTemplate.
 * The row holds a bold, upper-case localized "Delivery" caption, a stopwatch icon, a label bound
 * to the TimeRemaining value of "Player.Queues.DeliveryQueue", and a transparent image button that
 * opens SpeedUpPopup as a popup for that same queue. Every margin, font size and button size is
 * passed through a scaling extension rather than set directly.
 */
using System;
using System.Collections.Generic;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using Label = Xamarin.Forms.Label;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : Border
	{
		/// <summary>
		/// Each call builds a new, separate set of views and returns the root as object.
		/// </summary>
		object LoadDataTemplate ()
		{
			var _StackLayout1 = new StackLayout() { Orientation = StackOrientation.Horizontal};
			var _ScaleThicknessExtension0 = new ScaleThicknessExtension();
			// The string is read as left,top,right,bottom, so the row is inset 25 on the left, 10
			// above and 6 below before scaling.
			_ScaleThicknessExtension0.Value = (Thickness)new ThicknessTypeConverter ().ConvertFromInvariantString ("25,10,0,6");
			var _Thickness2 = _ScaleThicknessExtension0.ProvideValue(null);
			_StackLayout1.Margin = _Thickness2;
			var _LocalizeExtension3 = new LocalizeExtension();
			_LocalizeExtension3.ToUpper = true;
			_LocalizeExtension3.Id = "Delivery";
			string _String4 = _LocalizeExtension3.ProvideValue(null);
			var _MultiLabel6 = new MultiLabel();
			// The localized word and the ": " separator go into separate values, so the colon
			// stays out of the localized text.
			_MultiLabel6.Value1 = _String4;
			_MultiLabel6.Value2 = ": ";
			_MultiLabel6.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			var _ScaleExtension5 = new ScaleExtension();
			_ScaleExtension5.Value = (Double)10.000000;
			// A base size of 10 is scaled here; the time label below uses 12, so the time reads
			// larger than the caption.
			var _Double7 = _ScaleExtension5.ProvideValue(null);
			_MultiLabel6.FontSize = _Double7;
			_MultiLabel6.VerticalTextAlignment = TextAlignment.Center;
			((ICollection<View>)_StackLayout1.Children).Add(_MultiLabel6);
			var _Image8 = new Image();
			_Image8.Source = (ImageSource)new ImageSourceConverter ().ConvertFromInvariantString ("StopwatchIcon");
			((ICollection<View>)_StackLayout1.Children).Add(_Image8);
			var _Label9 = new Label();
			var _ElementExtension10 = new ElementExtension();
			_ElementExtension10.Path = "TimeRemaining";
			object _Converter13;
			// The view's own Resources are checked first, and the application-wide dictionary is
			// used when there are none or the key "time" is missing.
			if (Resources == null || !Resources.TryGetValue("time", out _Converter13))
				_Converter13 = Application.Current.Resources["time"];
			// The cast throws InvalidCastException if the "time" resource is not an
			// IValueConverter.
			_ElementExtension10.Converter = (IValueConverter)_Converter13;
			_ElementExtension10.Id = "Player.Queues.DeliveryQueue";
			var _BindingBase11 = _ElementExtension10.ProvideValue(null);
			_Label9.SetBinding(Label.TextProperty, _BindingBase11);
			_Label9.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			var _ScaleExtension12 = new ScaleExtension();
			_ScaleExtension12.Value = (Double)12.000000;
			var _Double15 = _ScaleExtension12.ProvideValue(null);
			_Label9.FontSize = _Double15;
			_Label9.VerticalTextAlignment = TextAlignment.Center;
			((ICollection<View>)_StackLayout1.Children).Add(_Label9);
			var _NavigateExtension16 = new NavigateExtension();
			var _View17 = new Button();
			var _ScaleExtension18 = new ScaleExtension();
			_ScaleExtension18.Value = (Double)30.000000;
			var _Double21 = _ScaleExtension18.ProvideValue(null);
			// The button is 30 high and 36 wide before scaling.
			_View17.HeightRequest = _Double21;
			var _ScaleExtension19 = new ScaleExtension();
			_ScaleExtension19.Value = (Double)36.000000;
			var _Double22 = _ScaleExtension19.ProvideValue(null);
			_View17.WidthRequest = _Double22;
			var _ScaleThicknessExtension20 = new ScaleThicknessExtension();
			// The 35 left margin moves the button away from the time label.
			_ScaleThicknessExtension20.Value = (Thickness)new ThicknessTypeConverter ().ConvertFromInvariantString ("35,0,0,0");
			var _Thickness23 = _ScaleThicknessExtension20.ProvideValue(null);
			_View17.Margin = _Thickness23;
			_View17.VerticalOptions = LayoutOptions.Center;
			_View17.HorizontalOptions = LayoutOptions.Center;
			_NavigateExtension16.Type = typeof(SpeedUpPopup);
			_NavigateExtension16.Element = "Player.Queues.DeliveryQueue";
			_NavigateExtension16.Operation = NavigationOperation.Forward;
			_NavigateExtension16.Mode = NavigationMode.Popup;
			// All navigation settings are assigned before ProvideValue, which is the call that
			// produces the button's command.
			var _ICommand26 = _NavigateExtension16.ProvideValue(null);
			_View17.Command = _ICommand26;
			_View17.BackgroundColor = Color.Transparent;
			var _Image27 = new Image();
			_Image27.Source = (ImageSource)new ImageSourceConverter ().ConvertFromInvariantString ("SpeedUps.png");
			((ICollection<View>)_View17.Children).Add(_Image27);
			((ICollection<View>)_StackLayout1.Children).Add(_View17);
			return _StackLayout1;
		}
	}
}
