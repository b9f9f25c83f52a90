/*
 * Builds the schedule layout in code: a header whose parts show or hide by one unlock value, and a
 * game list with five keyed row templates.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ScheduleView : Grid
	{
		/// <summary>
		/// Row templates go into the list's resources under keys "1" to "5" before the template
		/// selector is assigned.
		/// </summary>
		private void InitializeComponent()
		{
			const string unlockedId = "MELTANIALife.Player.System.LockerRoom.PvE.Unlocked.Value";

			Padding = new Thickness(0);

			RowDefinitions.Add(new RowDefinition
			{
				Height = ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = new GridLength(50) }).ProvideValue(null)
			});
			RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var header = new StackLayout { Spacing = 0 };

			var lockedImage = new Xaml.Image();
			lockedImage.Source = ImageSource.FromFile("LockedPvP.png");
			lockedImage.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Converter = (IValueConverter)Application.Current.Resources["equals"],
				ConverterParameter = "Locked",
				Id = unlockedId
			}).ProvideValue(null));
			lockedImage.Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 50, 0, 15) }).ProvideValue(null);
			header.Children.Add(lockedImage);

			var unlockLabel = new Xaml.KerningLabel();
			unlockLabel.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Converter = (IValueConverter)Application.Current.Resources["equals"],
				ConverterParameter = "Locked",
				Id = unlockedId
			}).ProvideValue(null));
			unlockLabel.SetValue(Xaml.KerningLabel.KerningProperty, 2d);
			unlockLabel.HorizontalTextAlignment = TextAlignment.Center;
			unlockLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Path = "Value",
				StringFormat = ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "UnlocksAt" }).ProvideValue(null),
				Id = "Game.Systems.LockerRoom.Logic.PvEUnlockLevel"
			}).ProvideValue(null));
			unlockLabel.TextColor = Color.White;
			unlockLabel.FontSize = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 10d }).ProvideValue(null);
			header.Children.Add(unlockLabel);

			var titleLabel = new Xaml.KerningLabel();
			titleLabel.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Converter = (IValueConverter)Application.Current.Resources["equals"],
				ConverterParameter = "Unlocked",
				Id = unlockedId
			}).ProvideValue(null));
			titleLabel.SetValue(Xaml.KerningLabel.KerningProperty, 3d);
			titleLabel.TextColor = Color.White;
			titleLabel.Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 10, 0, 3) }).ProvideValue(null);
			titleLabel.HorizontalTextAlignment = TextAlignment.Center;
			titleLabel.VerticalTextAlignment = TextAlignment.Center;
			titleLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Path = "Value",
				StringFormat = ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "TeamSchedule" }).ProvideValue(null),
				Id = "MELTANIALife.Player.System.LockerRoom.PvE.Season"
			}).ProvideValue(null));
			titleLabel.FontSize = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 16d }).ProvideValue(null);
			header.Children.Add(titleLabel);

			var recordLabel = new Xaml.MultiLabel();
			recordLabel.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Converter = (IValueConverter)Application.Current.Resources["equals"],
				ConverterParameter = "Unlocked",
				Id = unlockedId
			}).ProvideValue(null));
			recordLabel.HorizontalTextAlignment = TextAlignment.Center;
			recordLabel.VerticalTextAlignment = TextAlignment.Center;
			recordLabel.SetValue(Xaml.MultiLabel.Value1Property, ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "WinLossRecord" }).ProvideValue(null));
			recordLabel.SetValue(Xaml.MultiLabel.Value2Property, " ");
			recordLabel.SetBinding(Xaml.MultiLabel.Value3Property, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Path = "Value",
				Id = "MELTANIALife.Player.Properties.PvEStats.TotalWins"
			}).ProvideValue(null));
			recordLabel.SetValue(Xaml.MultiLabel.Value4Property, "-");
			recordLabel.SetBinding(Xaml.MultiLabel.Value5Property, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Path = "Value",
				Id = "MELTANIALife.Player.Properties.PvEStats.TotalLosses"
			}).ProvideValue(null));
			recordLabel.FontSize = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 10d }).ProvideValue(null);
			recordLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
			recordLabel.Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 0, 10) }).ProvideValue(null);
			header.Children.Add(recordLabel);

			var divider = new BoxView();
			divider.HeightRequest = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 1d }).ProvideValue(null);
			divider.BackgroundColor = (Color)Application.Current.Resources["WhiteOpacity20"];
			divider.Margin = ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 0, 0, 10) }).ProvideValue(null);
			header.Children.Add(divider);

			Children.Add(header);

			_gameList = new ListView(ListViewCachingStrategy.RecycleElement);

			var templates = new ResourceDictionary();
			_gameList.Resources = templates;

			var template1 = new DataTemplate();
			((Xamarin.Forms.Internals.IDataTemplate)template1).LoadTemplate = new ScheduleView.PlayedGameLoader
			{
				parentValues = new object[] { template1, templates, _gameList, this },
				root = this
			}.LoadDataTemplate;
			templates.Add("1", template1);

			var template2 = new DataTemplate();
			((Xamarin.Forms.Internals.IDataTemplate)template2).LoadTemplate = new ScheduleView.NextGameTemplate
			{
				parentValues = new object[] { template2, templates, _gameList, this },
				root = this
			}.LoadDataTemplate;
			templates.Add("2", template2);

			var template3 = new DataTemplate();
			((Xamarin.Forms.Internals.IDataTemplate)template3).LoadTemplate = new ScheduleView.ComingGameLoader
			{
				parentValues = new object[] { template3, templates, _gameList, this },
				root = this
			}.LoadDataTemplate;
			templates.Add("3", template3);

			var template4 = new DataTemplate();
			((Xamarin.Forms.Internals.IDataTemplate)template4).LoadTemplate = new ScheduleView.LaterGameLoader
			{
				parentValues = new object[] { template4, templates, _gameList, this },
				root = this
			}.LoadDataTemplate;
			templates.Add("4", template4);

			var template5 = new DataTemplate();
			((Xamarin.Forms.Internals.IDataTemplate)template5).LoadTemplate = new ScheduleView.LockedGameTemplate
			{
				parentValues = new object[] { template5, templates, _gameList, this },
				root = this
			}.LoadDataTemplate;
			templates.Add("5", template5);

			Grid.SetRow(_gameList, 1);
			_gameList.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Converter = (IValueConverter)Application.Current.Resources["equals"],
				ConverterParameter = "Unlocked",
				Id = unlockedId
			}).ProvideValue(null));
			_gameList.RowHeight = ((IMarkupExtension<int>)new Xaml.ScaleIntExtension { Value = 240 }).ProvideValue(null);
			_gameList.BackgroundColor = Color.Transparent;
			_gameList.SeparatorVisibility = SeparatorVisibility.None;
			_gameList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, ((IMarkupExtension<BindingBase>)new Xaml.ElementExtension
			{
				Path = "Elements",
				Trigger = "PvE.NextGame.Value",
				Id = "MELTANIALife.Player.Properties.TeamId.Schedule.Value"
			}).ProvideValue(null));
			_gameList.Resources = templates;
			_gameList.ItemTemplate = new Xaml.StatusTemplateSelector();

			var footer = new BoxView();
			footer.HeightRequest = ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = 100d }).ProvideValue(null);
			_gameList.Footer = footer;

			Children.Add(_gameList);
		}
	}
}
